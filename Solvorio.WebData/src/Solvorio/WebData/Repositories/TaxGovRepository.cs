/*
 * Connects the web layer to the tax-government domain. It builds side-view filter forms and
 * converts tax documents, person CSRs, tax memories and non-commercial transactions to and from
 * ViewModel dictionaries. Most domain calls are synchronous work on CTaxGovMgr.Instance() or the
 * persistable types, wrapped in CalrenorOther.RunAsync so callers get a Task. The injected person,
 * good and kernel repositories and the CSR service are shared by all methods. Some calls depend on
 * order: a CSR edit validates its keys before saving, a non-idle tax memory is checked for an
 * active sibling before saving, and a CSR cannot be deleted while any tax memory references it.
 */
using System.Linq.Expressions;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.TaxGov;
using Solvorio.Inventory;
using Solvorio.Market;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.WebData.Services;
using Solvorio.Person;
using Solvorio.Kernel.RcvPay;

namespace Solvorio.WebData.Repositories
{
    /// <summary>
    /// Stateless apart from the four collaborators set in the constructor, so one instance can
    /// serve repeated calls without carrying data between them.
    /// </summary>
    public class TaxGovRepository : ITaxGovRepository
    {
        #region Constructor

        /// <summary>
        /// Each collaborator starts as null and is assigned once in the constructor with no null
        /// check, so a missing dependency only shows up when a method first uses it.
        /// </summary>
        private readonly IPersonRepository _personRepository = null;
        private readonly IGoodRepository _goodRepository = null;
        private readonly IKernelRepository _kernelRepository = null;
        private readonly ICSRService _csrService = null;
        public TaxGovRepository(IPersonRepository personRepository,IGoodRepository goodRepository, IKernelRepository kernelRepository, ICSRService csrService) : base()
        {
            _personRepository = personRepository;
            _goodRepository = goodRepository;
            _kernelRepository = kernelRepository;
            _csrService = csrService;
        }
        #endregion

        #region TaxGovDoc
        /// <summary>
        /// Builds the sale-invoice filter form: add fields, Reset, then BuildControls. SetValues
        /// runs last and only when filters are given, so a null argument returns the form as Reset
        /// and BuildControls left it.
        /// </summary>
        public IFormFieldContainer GetSaleInvoicesToTaxGov(ViewModel xFiltersValue = null)
        {
            IFormFieldContainer vFormFieldCollection = new FormFieldCollection()
                .AddSaleInvoicesToTaxGovSideView()
                .Reset();
            vFormFieldCollection.BuildControls();
            if (xFiltersValue != null)
                vFormFieldCollection.SetValues(xFiltersValue);
            return vFormFieldCollection;
        }

        /// <summary>
        /// Same build-then-fill sequence as the sale-invoice form, but with the tax-document
        /// side-view fields.
        /// </summary>
        public IFormFieldContainer GetTaxGovDocs(ViewModel xFiltersValue = null)
        {
            IFormFieldContainer vFormFieldCollection = new FormFieldCollection()
                .AddTaxGovDocsSideView()
                .Reset();
            vFormFieldCollection.BuildControls();
            if (xFiltersValue != null)
                vFormFieldCollection.SetValues(xFiltersValue);
            return vFormFieldCollection;
        }

        /// <summary>
        /// Asks the good, kernel and person repositories in that order and returns the first key
        /// that CalrenorOther.Empty does not treat as empty. When all three come back empty, the
        /// person repository's value is returned as it stands.
        /// </summary>
        public string GetRelatedKeyToFactory(LookupInfo xLookupInfo)
        {
            // With no lookup or no Factory, the three repositories are never called and an empty
            // string is returned.
            if (xLookupInfo?.Factory == null)
                return "";
            var vKey = "";
            vKey = _goodRepository.GetRelatedKeyToFactory(xLookupInfo);
            if (!CalrenorOther.Empty(vKey))
                return vKey;
            vKey = _kernelRepository.GetRelatedKeyToFactory(xLookupInfo);
            if (!CalrenorOther.Empty(vKey))
                return vKey;
            vKey = _personRepository.GetRelatedKeyToFactory(xLookupInfo);
            if (!CalrenorOther.Empty(vKey))
                return vKey;
            return vKey;
        }

        /// <summary>
        /// Flattens a tax document into a ViewModel keyed by property names through nameof, so a
        /// renamed property renames its key. Null input gives null rather than an empty model.
        /// </summary>
        public ViewModel ConvertTaxGovDocToViewModel(CTaxGovDoc xInput)
        {
            if (xInput is null)
                return null;
            var vResult = new ViewModel();
            vResult.Add(nameof(xInput.ID),xInput.ID);
            vResult.Add(nameof(xInput.RefDocNo),xInput.RefDocNo);
            vResult.Add(nameof(xInput.RefDocDate),xInput.RefDocDate);
            vResult.Add(nameof(xInput.DocNo), xInput.DocNo);
            vResult.Add(nameof(xInput.DocDate), xInput.DocDate);
            vResult.Add(nameof(xInput.Ins),xInput.Ins);
            vResult.Add(nameof(xInput.InsTitle), xInput.InsTitle);
            vResult.Add(nameof(xInput.Taxid), xInput.Taxid);
            vResult.Add(nameof(xInput.Irtaxid), xInput.Irtaxid);
            vResult.Add(nameof(xInput.IntyTitle),xInput.IntyTitle);
            vResult.Add(nameof(xInput.RcvTypeTitle), xInput.RcvTypeTitle);
            vResult.Add(nameof(xInput.SendStatus), xInput.SendStatus);
            vResult.Add(nameof(xInput.SendStatusTitle), xInput.SendStatusTitle);
            vResult.Add(nameof(xInput.InqData), xInput.InqData);
            vResult.Add(nameof(xInput.SndErrs), xInput.SndErrs);
            vResult.Add(nameof(xInput.SndWarns), xInput.SndWarns);
            vResult.Add(nameof(xInput.SndUID), xInput.SndUID);
            vResult.Add(nameof(xInput.RefDocID), xInput.RefDocID);
            return vResult;
        }

        /// <summary>
        /// Passes every argument unchanged to the manager on a RunAsync task. The defaults are no
        /// settle type, an amount of 0, and an empty date and Irtaxid.
        /// </summary>
        public Task<CTaxGovDoc> GenerateTaxGovDoc(int? xDocID, ETaxGovDocIns? xIns, ETaxGovDocInty? xInty, ETaxGovDocSetm? xSettelType = null, double xRcvPayAmount = 0, string xDocDate = "" , string xIrtaxid = "")
            => CalrenorOther.RunAsync(() => 
                CTaxGovMgr
                .Instance()
                .GenerateTaxGovDoc(xDocID, xIns, xInty, xSettelType, xRcvPayAmount, xDocDate, xIrtaxid)
            );

        /// <summary>
        /// Runs the whole loop in one RunAsync call. Every id gets a modification document built
        /// with the same pay type, amount and date, and results keep the order of ids. Null results
        /// are added as they are, and a null ids array gives an empty list.
        /// </summary>
        public async Task<IList<CTaxGovDoc>> PreparingTaxGovDocsForModification(int[] ids, ETaxGovDocSetm taxGovDocPayType, double rcvAmount, string docDate)
        {
            return await CalrenorOther.RunAsync(() =>
            {
                IList<CTaxGovDoc> vDocs = new List<CTaxGovDoc>();
                foreach (var id in ids ?? [])
                {
                    CTaxGovDoc vDoc = CTaxGovMgr.Instance().GenerateTaxGovDocModification(id, taxGovDocPayType, rcvAmount, docDate);
                    vDocs.Add(vDoc);
                }
                return vDocs;
            });
        }

        /// <summary>
        /// Awaits one idle-document build at a time. All refTaxIds come first, each with id 0, then
        /// all ids with a null refTaxId. Null results are dropped, so refTaxIds ["A"] and ids [5,
        /// 7] make three calls in the order A, 5, 7 and return at most three documents.
        /// </summary>
        public async Task<IList<CTaxGovDoc>> PreparingTaxGovDocsForIdle(int[] ids, IList<string> refTaxIds, string docDate)
        {
            IList<CTaxGovDoc> docs = new List<CTaxGovDoc>();

            foreach (var refId in refTaxIds ?? [])
            {
                CTaxGovDoc taxGovDoc = await GenerateTaxGovDocIdleAsync(refTaxId: refId, id: 0, docDate);
                if (taxGovDoc != null)
                {
                    docs.Add(taxGovDoc);
                }
            }

            foreach (var id in ids ?? [])
            {
                CTaxGovDoc taxGovDoc = await GenerateTaxGovDocIdleAsync(refTaxId: null, id, docDate);
                if (taxGovDoc != null)
                {
                    docs.Add(taxGovDoc);
                }
            }

            return docs;
        }

        /// <summary>
        /// Runs one synchronous manager call on a RunAsync task so the idle loop above can await
        /// each document separately.
        /// </summary>
        private async Task<CTaxGovDoc> GenerateTaxGovDocIdleAsync(string refTaxId, int id, string docDate)
        {
            return await CalrenorOther.RunAsync( () => CTaxGovMgr.Instance().GenerateTaxGovDocIdle(refTaxId, id, docDate));
        }

        /// <summary>
        /// An id of 0 returns a fresh unsaved document instead of a lookup, so "new" and "edit"
        /// forms can share one call.
        /// </summary>
        public async Task<CTaxGovDoc> GetTaxGovDoc(int taxGovDocId)
        {
            if(taxGovDocId == 0)
                return new CTaxGovDoc();

            return await CTaxGovDoc.GetAsync<CTaxGovDoc>(taxGovDocId);
        }

        /// <summary>
        /// Passes the whole id array to the manager in a single RunAsync call rather than deleting
        /// documents one at a time.
        /// </summary>
        public Task DeleteTaxGovDocs(int[] taxGovDocIds)
        {
            return CalrenorOther.RunAsync( ()=> CTaxGovMgr.Instance().DeleteTaxGovDocs(taxGovDocIds));
        }

        #endregion TaxGovDoc

        #region PersonCSR
        /// <summary>
        /// The Id is written under the literal key "ID" (nameof would give "Id"), so this model
        /// uses the same key as the other converters. The remaining keys follow property names, and
        /// null input gives null.
        /// </summary>
        public ViewModel ConvertPersonCsrDtoToViewModel(CPersonCsrDto personCsrDto)
        {
            if (personCsrDto is null)
                return null;

            var viewModel = new ViewModel();
            viewModel.Add("ID", personCsrDto.Id);
            viewModel.Add(nameof(personCsrDto.CertId), personCsrDto.CertId);
            viewModel.Add(nameof(personCsrDto.PersonId), personCsrDto.PersonId);
            viewModel.Add(nameof(personCsrDto.PersonName), personCsrDto.PersonName);
            viewModel.Add(nameof(personCsrDto.SSN), personCsrDto.SSN);
            viewModel.Add(nameof(personCsrDto.EconomicalCode), personCsrDto.EconomicalCode);
            viewModel.Add(nameof(personCsrDto.TaxMemoryCount), personCsrDto.TaxMemoryCount);

            return viewModel;
        }

        public async Task<IList<CPersonCsrDto>> GetCSRsAsync()
        {
            return await CPersonCSR.GetListAsync();
        }

        /// <summary>
        /// Reads eight form values by interpolation, so a null value becomes an empty string. The
        /// exact, case-sensitive affiliationType text picks the generator.
        /// </summary>
        public async Task<(string privateKey, string publicKey, string csr)> GenerateCertificateAsync(ViewModel viewModel)
        {
            var affiliationType = $"{viewModel["affiliationType"]}";
            var commonName = $"{viewModel["commonName"]}";
            var nationalId = $"{viewModel["nationalId"]}";
            var organizationName = $"{viewModel["organizationName"]}";
            var province = $"{viewModel["province"]}";
            var city = $"{viewModel["city"]}";
            var givenName = $"{viewModel["givenName"]}";
            var surname = $"{viewModel["surname"]}";

            // "Unaffiliated" uses province, city, given name and surname. "Non-Governmental" uses
            // only the organization name. Any other text, including empty, throws
            // InvalidOperationException with an invalid-affiliation message.
            var (privateKey, publicKey, csr) = affiliationType switch
            {
                "Unaffiliated" => await _csrService.GenUnaffiliatedCertAsync(affiliationType, commonName, nationalId, province, city, givenName, surname),
                "Non-Governmental" => await _csrService.GenNonGovernmentalCertAsync(affiliationType, commonName, nationalId, organizationName),
                _ => throw new InvalidOperationException("نوع وابستگی نامعتبر است.")
            };

            return (privateKey, publicKey, csr);
        }

        public async Task SavePersonCSRAsync(CPersonCSR personCSR)
        {
            await personCSR.SaveAsync();
        }

        /// <summary>
        /// Returns false for id 0 without touching storage. Otherwise it returns true only after a
        /// successful delete, because a referencing tax memory throws instead.
        /// </summary>
        public async Task<bool> DeletePersonCSRAsync(int id)
        {
            if (id == 0)
                return false;

            // Looks for any tax memory whose PersonCSR column equals this id; this check must come
            // before loading so nothing is deleted while memories still point at it.
            var result = await CalrenorOther.RunAsync(() =>
                CPersistable.Exist<CTaxMemory>(condition: Condition.MakeNumeric("{0}.PersonCSR", id)));

            if (result)
            {
                throw new InvalidOperationException("حذف گواهی امضاء به دلیل وجود حافظه مالیاتی‌های وابسته به آن امکان پذیر نیست.");
            }

            var personCSR = await CPersistable.GetAsync<CPersonCSR>(id);

            await personCSR.DeleteAsync();

            return true;
        }

        /// <summary>
        /// Copies the key material and CSR text as strings, null becoming empty. The person is
        /// loaded by id, a missing personId falls back to 0, and non-numeric text makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public async Task<CPersonCSR> ConvertViewModelToPersonCSR(CPersonCSR personCSR, ViewModel viewModel)
        {
            personCSR.PrivateKey = $"{viewModel["privateKey"]}";
            personCSR.PublicKey = $"{viewModel["publicKey"]}";
            personCSR.CSR = $"{viewModel["csr"]}";
            personCSR.Person = await CPersistable.GetAsync<IPerson>(Convert.ToInt32($"{viewModel["personId"] ?? "0"}"));
            return personCSR;
        }

        /// <summary>
        /// An id of 0 returns CPersonCSR.New() (unsaved) instead of a storage lookup;
        /// EditPersonCSRAsync relies on this to create records.
        /// </summary>
        public async Task<CPersonCSR> GetPersonCSRAsync(int id)
        {
            if (id == 0)
                return CPersonCSR.New();

            return await CPersistable.GetAsync<CPersonCSR>(id); 
        }

        /// <summary>
        /// PublicKey and CSR are turned from null into empty strings but PrivateKey is copied as
        /// is. Person is nested as its own ViewModel built by the person repository.
        /// </summary>
        public ViewModel ConvertPersonCsrToViewModel(CPersonCSR personCSR)
        {
            ViewModel viewModel = new ViewModel();
            viewModel.Add(nameof(personCSR.ID), personCSR.ID);
            viewModel.Add(nameof(personCSR.CertId), personCSR.CertId);
            viewModel.Add(nameof(personCSR.PrivateKey), personCSR.PrivateKey);
            viewModel.Add(nameof(personCSR.PublicKey), personCSR.PublicKey ?? "");
            viewModel.Add(nameof(personCSR.CSR), personCSR.CSR ?? "");
            viewModel.Add(nameof(personCSR.Person), _personRepository.ConvertPersonToViewModel(personCSR.Person, false));
            viewModel.Add(nameof(personCSR.PersonId), personCSR.PersonId);
            viewModel.Add(nameof(personCSR.PersonName), personCSR.PersonName);
            viewModel.Add(nameof(personCSR.PersonSSN), personCSR.PersonSSN);
            viewModel.Add(nameof(personCSR.PersonEconomicalCode), personCSR.PersonEconomicalCode);
            return viewModel;
        }

        public async Task<IList<ViewModel>> GetPersonCSRsForPickerAsync()
        {
            // Rows are limited by the user condition on the person alias p and come newest first.
            // The columns are read by position: ID, CertId, Name, SSN, EconomicalCode and person ID.
            IList<object[]> CSRs = await CPersistable.GetListAsync<object[], CPersonCSR>(new QueryParam
            {
                Select = "{0}.ID, {0}.CertId, p.Name, p.SSN, p.EconomicalCode, p.ID",
                Join = $"LEFT JOIN {{0}}.Person p",
                Condition = Condition.Merge(CPersonCSR.GetUserCondition("p"), $"ORDER BY {{0}}.ID DESC")
            });
            // Positions follow the Select list, so changing the column order there means changing
            // these indexes. ID is stored as an int while PersonId and the other fields become
            // strings.
            return CSRs.Select(objs =>
            {
                var personCsr = new ViewModel();
                personCsr.Add("ID", Convert.ToInt32(objs[0]));
                personCsr.Add("CertId", Convert.ToString(objs[1]));
                personCsr.Add("PersonId", Convert.ToString(objs[5]));
                personCsr.Add("PersonName", Convert.ToString(objs[2]));
                personCsr.Add("PersonSSN", Convert.ToString(objs[3]));
                personCsr.Add("PersonEconomicalCode", Convert.ToString(objs[4]));
                return personCsr;
            }).ToList();
        }

        /// <summary>
        /// Order matters. The record is loaded (or created when the id is 0), its three key fields
        /// are overwritten, and validation runs before the person is attached. A failed check
        /// therefore throws before anything is saved.
        /// </summary>
        public async Task EditPersonCSRAsync(int personCsrId, int personId, ViewModel viewModel)
        {
            var personCSR = await GetPersonCSRAsync(personCsrId);
            var csr = $"{viewModel["csr"]}";
            var publicKey = $"{viewModel["publicKey"]}";
            var privateKey = $"{viewModel["privateKey"]}";


            personCSR.CSR = csr;
            personCSR.PublicKey = publicKey;
            personCSR.PrivateKey = privateKey;

            if (!_csrService.ValidatePersonCSR(personCSR))
            {
                throw new InvalidOperationException("اعتبارسنجی گواهی امضاء، کلید عمومی، یا کلید خصوصی ناموفق بود!");
            }

            var person = await CPersistable.GetAsync<IPerson>(personId);

            personCSR.Person = person;

            await SavePersonCSRAsync(personCSR);
        }

        /// <summary>
        /// Returns the CSR record whose CertId equals the given text, looked up through a
        /// single-record query.
        /// </summary>
        public async Task<CPersonCSR> GetPersonCsrByCertIdAsync(string certId)
        {
            return await CPersistable.GetAsync<CPersonCSR>(Condition.Make("{0}.CertId", certId));
        }

        /// <summary>
        /// Joins the person so the match can be made on the person's economical code rather than a
        /// column of the CSR itself.
        /// </summary>
        public async Task<CPersonCSR> GetPersonCsrByEcoCodeAsync(string ecoCode)
        {
            return await CPersistable.GetAsync<CPersonCSR>(new QueryParam
            {
                Join = $"LEFT JOIN {{0}}.Person p",
                Condition = Condition.Make("p.EconomicalCode", ecoCode),
            });
        }

        /// <summary>
        /// Runs all four checks independently, so every failure is reported, not just the first.
        /// Example: a bad CSR and mismatched keys return "&lt;p&gt;m1&lt;br&gt;m2&lt;/p&gt;" with
        /// the two messages. A null result means all checks passed.
        /// </summary>
        public string ValidatePersonCSR(string csr, string publicKey, string privateKey)
        {
            var errors = new List<string>();

            if (!_csrService.VerifyCsr(csr))
            {
                errors.Add("گواهی امضاء معتبر نمی‌باشد!");
            }

            if (!_csrService.VerifyPublicKey(publicKey))
            {
                errors.Add("کلید عمومی معتبر نمی‌باشد!");
            }

            if (!_csrService.VerifyPkcs8PrivateKey(privateKey))
            {
                errors.Add("کلید خصوصی معتبر نمی‌باشد!");
            }

            if (!_csrService.CheckKeyPairCorrespondence(privateKey, publicKey))
            {
                errors.Add("کلید خصوصی و عمومی منطبق نیستند!");
            }
            if (errors.Count > 0)
            {
                return $"<p>{string.Join("<br>", errors)}</p>";
            }

            return null;
        }
        #endregion PersonCSR

        #region TaxMemory
        /// <summary>
        /// Same build-then-fill pattern as the other side views, using the tax-memory fields.
        /// </summary>
        public IFormFieldContainer GetTaxMemories(ViewModel filterValues = null)
        {
            IFormFieldContainer vFormFieldCollection = new FormFieldCollection()
                .AddTaxMemoriesSideView()
                .Reset();
            vFormFieldCollection.BuildControls();
            if (filterValues != null)
                vFormFieldCollection.SetValues(filterValues);
            return vFormFieldCollection;
        }

        /// <summary>
        /// An id of 0 returns an unsaved CTaxMemory, which ConvertViewModelToTaxMemory can then
        /// fill for a create.
        /// </summary>
        public async Task<CTaxMemory> GetTaxMemoryAsync(int id)
        {
            if (id == 0)
                return new CTaxMemory();

            return await CPersistable.GetAsync<CTaxMemory>(id);

        }

        public async Task SaveTaxMemoryAsync(CTaxMemory taxMemory)
        {
            // اگر حافظه فعال باشد و حافظه فعال دیگری برای همان گواهی امضاء وجود داشته باشد
            // عمل ثبت حافظه صورت نمی گیرد
            if (!taxMemory.IsIdle)
            {
                // The ID-not-equal term keeps the memory being saved from counting against itself.
                // This path reads taxMemory.PersonCSR.ID, so a non-idle memory needs a PersonCSR
                // set. Unlike most calls here, Exist runs synchronously.
                var isAnotherMemoryExist = CPersistable.Exist<CTaxMemory>(Condition.Merge(Condition.MakeNumericNotEqual("{0}", taxMemory.ID), Condition.MakeNumeric("{0}.PersonCSR", taxMemory.PersonCSR.ID), Condition.GetActiveCondition("{0}")));

                if (isAnotherMemoryExist)
                    throw new InvalidOperationException("نمی‌توان برای یک گواهی امضاء بیش از یک حافظه فعال داشت!");
            }

            await taxMemory.SaveAsync();
        }

        /// <summary>
        /// Loads through GetTaxMemoryAsync, so id 0 yields a new object before DeleteAsync. The
        /// result is true whenever no exception is thrown.
        /// </summary>
        public async Task<bool> DeleteTaxMemoryAsync(int id)
        {
            var taxMemory = await GetTaxMemoryAsync(id);
            await taxMemory.DeleteAsync();

            return true;
        }

        /// <summary>
        /// PersonCSR is nested through ConvertPersonCsrToViewModel, so a memory with no PersonCSR
        /// fails there. A null ValidationResult is sent as an empty string.
        /// </summary>
        public ViewModel ConvertTaxMemoryToViewModel(CTaxMemory taxMemory)
        {
            ViewModel viewModel = new ViewModel();
            viewModel.Add(nameof(taxMemory.ID), taxMemory.ID);
            viewModel.Add(nameof(taxMemory.TaxMemoryId), taxMemory.TaxMemoryId);
            viewModel.Add(nameof(taxMemory.IsIdle), taxMemory.IsIdle);
            viewModel.Add(nameof(taxMemory.SendToSandbox), taxMemory.SendToSandbox);
            viewModel.Add(nameof(taxMemory.PersonCSRId), taxMemory.PersonCSRId);
            viewModel.Add(nameof(taxMemory.PersonCSR), ConvertPersonCsrToViewModel(taxMemory.PersonCSR));
            viewModel.Add(nameof(taxMemory.ValidationResult), taxMemory.ValidationResult ?? "");
            viewModel.Add(nameof(taxMemory.SeedInvoiceNum), taxMemory.SeedInvoiceNum);
            return viewModel;
        }

        /// <summary>
        /// A missing flag reads as false and a missing seed as 0. A missing PersonCSRId becomes 0,
        /// which attaches a new unsaved CSR. Text that Convert cannot parse as a bool or int throws
        /// FormatException.
        /// </summary>
        public async Task<CTaxMemory> ConvertViewModelToTaxMemory(CTaxMemory taxMemory, ViewModel viewModel)
        {
            taxMemory.TaxMemoryId = $"{viewModel["TaxMemoryId"]}";
            taxMemory.SendToSandbox = Convert.ToBoolean($"{viewModel["SendToSandbox"] ?? false}");
            taxMemory.IsIdle = Convert.ToBoolean($"{viewModel["IsIdle"] ?? false}");
            taxMemory.SeedInvoiceNum = Convert.ToInt32($"{viewModel["SeedInvoiceNum"] ?? 0}");
            var csrId = Convert.ToInt32($"{viewModel["PersonCSRId"] ?? "0"}");
            taxMemory.PersonCSR = await GetPersonCSRAsync(csrId);
            return taxMemory;
        }

        /// <summary>
        /// memoryIds is passed to the IN condition as a single string, and the matching memories
        /// are validated one after another, each awaited before the next.
        /// </summary>
        public async Task ValidateTaxMemoriesAsync(string memoryIds)
        {
            var memories = await CPersistable.GetListAsync<CTaxMemory>(Condition.MakeIn("{0}", memoryIds));
            foreach (var item in memories)
            {
                await CTaxGovMgr.Instance().ValidateTaxMemoryAsync(item);
            }
        }

        /*
         *  NonCommercialTransactions
         *  انجام معاملات غیر تجاری
        */
        public Task<IList<CNonCommercialTransaction>> GetNonCommercialTransList()
        {
            // Loads the full transaction list on a RunAsync task; there are no filter parameters.
            return CalrenorOther.RunAsync(
                    () =>
                        CNonCommercialTransaction.GetList()
            );
        }

        /// <summary>
        /// Every value uses ?. so a null transaction yields a model with all keys present and null
        /// values, unlike the other converters, which return null.
        /// </summary>
        public ViewModel ConvertNonCommercialTransToViewModel(CNonCommercialTransaction nonCommercialTransaction)
        {
            var viewModel = new ViewModel();
            viewModel.Add(nameof(nonCommercialTransaction.ID), nonCommercialTransaction?.ID);
            viewModel.Add(nameof(nonCommercialTransaction.TransactionType), nonCommercialTransaction?.TransactionType);
            viewModel.Add(nameof(nonCommercialTransaction.PersonName), nonCommercialTransaction?.PersonName);
            viewModel.Add(nameof(nonCommercialTransaction.AccountNumber), nonCommercialTransaction?.AccountNumber);
            viewModel.Add(nameof(nonCommercialTransaction.CardNumber), nonCommercialTransaction?.CardNumber);
            viewModel.Add(nameof(nonCommercialTransaction.Description), nonCommercialTransaction?.Description);
            viewModel.Add(nameof(nonCommercialTransaction.ShabaNumber), nonCommercialTransaction?.ShabaNumber);
            return viewModel;
        }

        /// <summary>
        /// Always builds new transactions, with no ID copied from the models. TransactionType is
        /// parsed as an int and cast to the enum, so a missing value throws ArgumentNullException
        /// and non-numeric text throws FormatException. The method never awaits, so it finishes
        /// synchronously.
        /// </summary>
        public async Task<List<CNonCommercialTransaction>> ConvertViewModelToNonCommercialTrans(IList<ViewModel> xModels)
        {
            var transactionList = new List<CNonCommercialTransaction>();
            foreach (var xModel in xModels)
            {
                var trans = new CNonCommercialTransaction();
                trans.TransactionType = (EBankTransactionType)int.Parse(xModel["TransactionType"]?.ToString());
                trans.PersonName = xModel["PersonName"]?.ToString();
                trans.AccountNumber = xModel["AccountNumber"]?.ToString();
                trans.CardNumber = xModel["CardNumber"]?.ToString();
                trans.Description = xModel["Description"]?.ToString();
                trans.ShabaNumber = xModel["ShabaNumber"]?.ToString();
                transactionList.Add(trans);
            }
            return transactionList;
        }

        /// <summary>
        /// Hands the whole list to SaveTransactions in one RunAsync call rather than saving each
        /// transaction separately.
        /// </summary>
        public async Task SaveNonCommercialTrans(List<CNonCommercialTransaction> commercialTransaction)
        {
            await CalrenorOther.RunAsync(
                    () =>
                        CNonCommercialTransaction.SaveTransactions(commercialTransaction)
            );
        }
        #endregion TaxMemory
    }
}
