/*
 * Connects the web layer to the accounting book domain: it builds filter form containers for list
 * screens, loads or creates journals, and converts between client view models and CJournal
 * objects. Those objects carry rows and tax-book (TTMS) records. A client save runs through
 * ConvertViewModelToJournal, which calls ConvertJsonElementToJournalItem for each row, which calls
 * ConvertViewModelToTTMS. SaveJournal then validates and persists the result and may hand it to
 * ChangeStatusJournal. The convert-back methods produce the same nested shape the input converters
 * read, so a journal can round-trip through the client. Period-end jobs (closing, rounding,
 * adjusting, opening/closing), approve/lock dates and Excel export/import are thin wrappers over
 * the singleton managers, mostly rethrowing failures as plain exceptions that carry only the
 * message.
 */
using Solvorio.Book;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.Kernel;
using System.Text.Json;
using Solvorio.Person;
using Solvorio.Messenger;
using Newtonsoft.Json.Linq;
using Solvorio.Asset;
using Solvorio.Resource;
using Solvorio.WebData.RestApiResult;
using Solvorio.Treasury;
using Solvorio.Good;
using System.Collections;
using Solvorio.SibGood;
using Solvorio.Contract;
using Solvorio.Market;
using System.Globalization;
using Solvorio.Inventory;
using System.Text.Json.Nodes;
using System.Collections.Immutable;
using Solvorio.TaxBook;
using Solvorio.TaxGov;
using Solvorio.Distrib;
using System.Text.RegularExpressions;

namespace Solvorio.WebData.Repositories
{
    /// <summary>
    /// Apart from the injected kernel repository, every dependency is reached through singletons
    /// (CKernelMgr, CBookMgr, AccessMgr, AppConfig), so results depend on their current
    /// configuration rather than on instance state.
    /// </summary>
    public class BookRepository : IBookRepository
    {
        /// <summary>
        /// Used by ConvertViewModelToJournal, only to turn a changed currency agreement rate into
        /// the key/value JSON form stored on the journal.
        /// </summary>
        private readonly IKernelRepository _kernelRepository;
        public BookRepository(IKernelRepository kernelRepository)
        {
            // Stored as given; no null check is made here.
            _kernelRepository = kernelRepository;
        }

        #region دفتر روزنامه    

        /// <summary>
        /// The chain adds the journal side view and resets it, and the controls are built before
        /// the filter values are applied, so SetValues has controls to write into; with no filters
        /// the container keeps its reset defaults. The same pattern is repeated by the other
        /// list-screen builders below.
        /// </summary>
        public IFormFieldContainer GetJournalList(ViewModel xFiltersValue = null)
        {
            IFormFieldContainer fields = new FormFieldCollection()
                        .AddJournalSideView()
                        .Reset();
            fields.BuildControls();
            if (xFiltersValue != null)
                fields.SetValues(xFiltersValue);
            return fields;
        }

        public async Task<CJournal> GetJournal(int xDocId = 0)
        {
            // Document id 0 means "new": an unsaved general-kind journal comes from CBookMgr,
            // otherwise the stored journal is loaded asynchronously by id.
            var journalDoc = (xDocId == 0) ? CBookMgr.Instance().GetNewJournal(null, EDocKind.General, null) :
                                            await CJournal.GetXAsync<CJournal>(xDocId);            

            return journalDoc;
        }


        // changes document status
        public CJournal ChangeStatusJournal(CJournal xJournal, NHibernate.ISession xDbs,
                                                    bool xIsSaved = false)
        {
            // The status toggles: Draft becomes Confirm, any other status ordered at or below
            // Confirm becomes Draft, and statuses ordered above Confirm keep their value, so for
            // those the later transitions see newStatus equal to the current one.
            EDocStatus newStatus = xJournal.DocStatus <= EDocStatus.Confirm
                                    ? (xJournal.DocStatus == EDocStatus.Draft
                                        ? EDocStatus.Confirm
                                        : EDocStatus.Draft)
                                    : xJournal.DocStatus;
            // OnChangeStatus receives both the old and the new status, and it runs before the row
            // validation below, so it has already been called even when a row then fails.
            xJournal.OnChangeStatus(xDbs, xJournal.DocStatus, newStatus, false);

            // Rows are checked only on the way up from Draft; the first failing row aborts with an
            // exception and neither DownToDraft nor UpToConfirm is reached.
            if (xJournal.DocStatus == EDocStatus.Draft && xJournal?.Items?.Count > 0)
            {
                // Validate journal items before getting confirmed
                foreach (var item in xJournal.Items)
                {
                    // Validate returns an integer code that is read as EJournalItemError; anything
                    // but NoError stops the loop.
                    EJournalItemError err = (EJournalItemError)item.Validate();
                    if (err != EJournalItemError.NoError)
                    {
                        // RowNo, not the list position, names the failing row, so the message
                        // points at the number the user sees on screen.
                        string errMsg = " خطا در سطر " + item.RowNo + ": " + CJournalItem.GetErrorMessage(item, err);
                        throw new Exception(errMsg);
                    }
                }
            }

            // Going down to Draft always happens, but going up to Confirm only when the caller
            // says the journal was saved; SaveJournal passes false when it skipped the save, so an
            // unsaved Draft is not confirmed.
            if (newStatus == EDocStatus.Draft)
                xJournal.DownToDraft(false);
            else if (xIsSaved)
                xJournal.UpToConfirm(false);

            return xJournal;
        }

        /// <summary>
        /// Validates and persists a journal inside CalrenorOther.RunAsync. Account-must-be-leaf,
        /// inactive-account and description-required problems are treated as warnings. They are
        /// returned to the caller for confirmation unless xIgnoreWarning is set, and any other
        /// validation bit aborts with an exception. On success the returned result carries the
        /// journal in Data; when warnings stop the save, Data is null and Message holds the warning
        /// text.
        /// </summary>
        public async Task<CalrenorOkResult> SaveJournal(CJournal xJournal, CAppUser xCurrentUser,
                               bool xIgnoreWarning = false, bool xIsChangeState = false)
        {
            return await CalrenorOther.RunAsync(() =>
            {
                // One session per call; the finally block closes whichever session dbs refers to
                // at the end, including a replacement created for the status change.
                DBSession dbs = new(false, true);
                // Collects the error bits that are downgraded to warnings, so they can be masked
                // out of PersistedErrs below.
                EJournalError savedErrs = 0;
                string warningsAndErrors = "";
                try
                {
                    // Validate2 returns a bit mask, so several problems can be present at once and
                    // each is tested with its own bit.
                    EJournalError PersistedErrs = (EJournalError)xJournal.Validate2(false);
                    // Either account problem adds a warning, but both bits go into savedErrs.
                    // Example: PersistedErrs = AccountMustBeLeaf gives errorToShow =
                    // AccountMustBeLeaf, while savedErrs gets AccountMustBeLeaf | InactiveAccount.
                    if ((PersistedErrs & EJournalError.AccountMustBeLeaf) == EJournalError.AccountMustBeLeaf ||
                        (PersistedErrs & EJournalError.InactiveAccount) == EJournalError.InactiveAccount)
                    {
                        EJournalError errorToShow = PersistedErrs & (EJournalError.AccountMustBeLeaf |
                                                                    EJournalError.InactiveAccount);
                        warningsAndErrors += Environment.NewLine + CJournal.GetErrorMessage(errorToShow);
                        savedErrs |= EJournalError.AccountMustBeLeaf | EJournalError.InactiveAccount;
                    }
                    // A missing description is also only a warning, appended on its own line after
                    // any account warning.
                    if ((PersistedErrs & EJournalError.GenLdDocDescRequired) == EJournalError.GenLdDocDescRequired)
                    {
                        warningsAndErrors += Environment.NewLine + CJournal.GetErrorMessage(EJournalError.GenLdDocDescRequired);
                        savedErrs |= EJournalError.GenLdDocDescRequired;
                    }

                    // When every remaining bit is a warning and the caller has not chosen to
                    // ignore them, the method returns the text without saving; the finally block
                    // still closes the session.
                    if ((PersistedErrs & ~savedErrs) == EJournalError.NoError &&
                        !CalrenorOther.Empty(warningsAndErrors) && !xIgnoreWarning)
                    {
                        return new CalrenorOkResult() { Message = warningsAndErrors, Data = null };
                    }
                    else if ((PersistedErrs & ~savedErrs) == EJournalError.NoError &&
                                !CalrenorOther.Empty(warningsAndErrors) && (xIgnoreWarning || xIsChangeState))
                    {
                        // Once warnings are accepted the warning bits are cleared, so only genuine
                        // errors remain in PersistedErrs for the check that follows.
                        PersistedErrs &= ~savedErrs;
                    }

                    // Remaining errors abort here, except when the description-required bit is
                    // still in the mask; then control goes on to the full Validate call below.
                    if (PersistedErrs != EJournalError.NoError && (PersistedErrs & EJournalError.GenLdDocDescRequired) == 0)
                    {                        
                        // GetErrorMessage builds the text from the whole mask, so several errors
                        // can be reported together.
                        string errorMessage = CJournal.GetErrorMessage(PersistedErrs);
                        throw new Exception(errorMessage);
                    }
                    
                    // A second, session-bound validation. Anything it throws lands in the catch
                    // block, which looks at xJournal.ValidationExceptions to decide on a retry
                    // with a new document number.
                    xJournal.Validate(dbs, true);
                    // True when there was nothing to warn about or the caller accepted the
                    // warnings; it gates both the save and the Confirm transition.
                    bool xNoErrorsAndIgnoredWarning = CalrenorOther.Empty(warningsAndErrors) || xIgnoreWarning;
                    if (xNoErrorsAndIgnoredWarning)
                    {
                        xJournal.Save(dbs);
                        // The commit happens right after Save, before any status change, so the
                        // saved rows are persisted even if ChangeStatusJournal later throws.
                        dbs.Commit();
                    }
                    if (xIsChangeState)
                    {
                        // After the commit the session may no longer be open; in that case a new
                        // DBSession is created and assigned to dbs, so the finally block closes
                        // the new one.
                        dbs = dbs.Session.IsOpen ? dbs : new DBSession(false, true);
                        ChangeStatusJournal(xJournal, dbs.Session, xNoErrorsAndIgnoredWarning);
                    }
                }
                catch (System.Exception ex)
                {
                    // The recovery path covers document-number exceptions: InvalidDocNoException
                    // always, DocNoExistException only for a journal that is still new. It applies
                    // only when no unaccepted warnings exist; in that case a fresh number is taken
                    // and the save is tried once more. Any other failure is rethrown.
                    if (xJournal?.ValidationExceptions?.Any(x => x is InvalidDocNoException ||
                                       (xJournal.IsNew && x is DocNoExistException))
                               == true && (CalrenorOther.Empty(warningsAndErrors) || xIgnoreWarning))
                    {
                        // GetNewDocNo replaces the conflicting number before the retry, so the
                        // retried Save uses a number the journal picked itself.
                        xJournal.DocNo = xJournal.GetNewDocNo();
                        try
                        {
                            // Recomputed with the same rule as in the try block, because that
                            // local is out of scope here.
                            bool xNoErrorsAndIgnoredWarning = CalrenorOther.Empty(warningsAndErrors) || xIgnoreWarning;
                            if (xNoErrorsAndIgnoredWarning)
                            {
                                xJournal.Save(dbs);
                                dbs.Commit();
                            }
                            if (xIsChangeState)
                            {
                                ChangeStatusJournal(xJournal, dbs.Session, xNoErrorsAndIgnoredWarning);
                            }
                        }
                        catch (System.Exception e)
                        {
                            // A failed retry surfaces as a plain Exception carrying only the
                            // retry's message; the first failure's message is not included.
                            throw new Exception(e.Message);
                        }
                    }
                    else
                        throw new Exception(ex.Message);
                }
                finally
                {
                    // Runs on every exit, including the early warning return and both rethrows.
                    dbs.Close();
                }
                // Example: warnings "W" with xIgnoreWarning true gives Message "W" and Data set to
                // the journal; with no warnings, Message is empty and Data is the journal.
                return new CalrenorOkResult()
                {
                    Message = warningsAndErrors,
                    Data = (CalrenorOther.Empty(warningsAndErrors) || xIgnoreWarning) ? xJournal : null
                };
            });
        }


        /// <summary>        
        /// Creates Journal object  
        /// </summary>
        public async Task<CJournal> ConvertViewModelToJournal(CJournal xJournal, ViewModel xModel)
        {
            // A missing or blank DocNo is written back into the model as 0, so the conversion
            // below always receives a number.
            if ((xModel["DocNo"]?.ToString() ?? "") == "")
                xModel["DocNo"] = 0;
            // A zero number keeps the journal's existing DocNo, such as the one a new journal was
            // created with; only a non-zero value overwrites it.
            int docNo = Convert.ToInt32(xModel["DocNo"]?.ToString());
            if (docNo != 0)
                xJournal.DocNo = docNo;
            
            // DocDate must be present: ToString on a missing value throws NullReferenceException.
            xJournal.DocDate = xModel["DocDate"].ToString();

            // A missing ObjVer becomes 0 through the interpolation. ValidateObjectVersion compares
            // it with the version the journal holds and also receives the document description, or
            // an empty string when there is no GenericDoc.
            int objVer = int.Parse($"{xModel["ObjVer"] ?? 0}");
            CPersistable.ValidateObjectVersion(xJournal.ObjVer, objVer, xJournal.GenericDoc?.DocDescription ?? "");

            // The null-conditional chain leaves Comments null when the key is missing; otherwise
            // the text is normalized with CalrenorPersianCharNormalization.
            xJournal.Comments = xModel["Comments"]?.ToString().CalrenorPersianCharNormalization();

            // CurrentCurrency is required: a missing value interpolates to an empty string and
            // int.Parse throws FormatException.
            xJournal.CurrentCurrency = (ECurrency)int.Parse($"{xModel["CurrentCurrency"]}");
            // The rate is touched only in multi-currency mode, only when the client sent a
            // non-empty value, and only when that value differs from the stored string; then it
            // goes through the kernel repository's conversion.
            if (CKernelMgr.Instance().UseMultiCurrency)
            {
                var curAgreementRate = xModel["CurrencyAgreementRate"]?.ToString() ?? "";
                if (!CalrenorOther.Empty(curAgreementRate) && curAgreementRate != xJournal.CurrencyAgreementRate)
                    xJournal.CurrencyAgreementRate = this._kernelRepository.ConvertCurrencyRateToKeyValuePairJson(curAgreementRate);
            }

            // DocKind and JournalType follow the same rule as CurrentCurrency: both must be
            // present and numeric.
            xJournal.DocKind = (EDocKind)int.Parse($"{xModel["DocKind"]}");
            xJournal.JournalType = (EJournalType)int.Parse($"{xModel["JournalType"]}");
            // A journal with no status yet, such as a new one, starts as Draft, so
            // ChangeStatusJournal later toggles it to Confirm.
            if (xJournal.DocStatus == EDocStatus.Unknown)
                xJournal.DocStatus = EDocStatus.Draft;

            ViewModel[] itemsInput;
            // Items must be a JSON array text. A missing key throws on ToString, and a JSON null
            // deserializes to null, which makes the loop below throw.
            itemsInput = JsonDocument.Parse(xModel["Items"].ToString())?.Deserialize<ViewModel[]>();

            // A null or empty row list is replaced by a fresh sortable BindingSet before rows are
            // added, so NewItem/AddItem always have a collection to work with.
            if (xJournal.Items?.Count == 0 || xJournal.Items == null)
            {
                xJournal.Items = new BindingSet<CJournalItem>() { AllowSorting = true };
            }

            // Filled by ConvertJsonElementToJournalItem with every non-zero row ID the client
            // sent; the removal pass below keeps exactly these stored rows.
            var editedIds = new List<int>();
            foreach (ViewModel itemInput in itemsInput)
            {
                // Rows are converted one at a time in request order. Order matters because a row
                // may reuse a TTMS created by an earlier row that carries the same negative
                // temporary ID.
                await ConvertJsonElementToJournalItem(itemInput, xJournal, editedIds);
            }
            // Negative TTMS IDs are temporary keys that let rows in one request share a single
            // TTMS. They are reset to 0 only after all rows are converted, since
            // ConvertViewModelToTTMS matches on them. Example: two rows with TTMS ID -1 share one
            // object, which then gets ID 0.
            foreach (CJournalItem s in xJournal.Items)
            {
                if (s?.TTMS?.ID < 0)
                    s.TTMS.ID = 0;
            }
            // Non-zero row IDs currently in the journal, taken as a separate list so rows can be
            // removed while it is iterated.
            var savedIds = xJournal?.Items?.Count > 0
                ? xJournal.Items.Select(s => s.ID).Where(w => w != 0).ToList()
                : new List<int>();

            // Any stored row the client did not send back is deleted. Example: the journal holds
            // rows 10, 11 and 12, and the request sends IDs 10, 12 and 0; editedIds is {10, 12},
            // so row 11 is removed and the ID-0 row stays as a new one.
            if (savedIds?.Count != 0)
            {
                foreach (var id in savedIds)
                {
                    var itemToRemove = xJournal.Items?.FirstOrDefault(w => w.ID == id);
                    if (itemToRemove == null)
                        continue;
                    if (!editedIds.Contains(itemToRemove.ID))
                        xJournal.RemoveItem(itemToRemove);
                    itemToRemove = null;
                }
                savedIds = null;
            }

            return xJournal;
        }

        /// <summary>        
        /// Creates Journal item object  
        /// </summary>
        public async Task<CJournalItem> ConvertJsonElementToJournalItem(ViewModel xInput, CJournal xJournal,
                                                            List<int> xEditedIds)
        {
            var newItem = new CJournalItem();
            // Every row must carry an ID key: an absent value interpolates to an empty string,
            // which Convert.ToInt32 rejects with FormatException. Non-zero IDs are recorded so the
            // caller's removal pass keeps the row.
            int id = Convert.ToInt32($"{xInput["ID"]}");
            if (id != 0)
                xEditedIds.Add(id);

            // A stored row is edited in place only when the journal itself is stored and the ID is
            // non-zero. Otherwise, including a non-zero ID that is not found, NewItem(true)
            // creates a fresh row.
            var existedItem = !xJournal.IsNew && id != 0
                            ? xJournal.Items.Where(w => w.ID == id).FirstOrDefault()
                            : null;
            newItem = existedItem ?? xJournal.NewItem(true);
            // RowNo is parsed with the invariant culture and must be present, as with ID.
            newItem.RowNo = Convert.ToInt32($"{xInput["RowNo"]}".ToString(), CultureInfo.InvariantCulture);

            // Account, SubSb, Center, Place and Project each arrive as a nested JSON object, and
            // only its ID is read; a missing inner ID gives 0. If the key is absent or not a
            // JsonElement, an edited row keeps its previous reference.
            if (xInput["Account"] is JsonElement jsAccount &&
                    JsonSerializer.Deserialize<ViewModel>(jsAccount) is ViewModel vmAccount)
                newItem.AccountID = Convert.ToInt32($"{vmAccount["ID"] ?? 0}");

            if (xInput["SubSb"] is JsonElement jsSubsb &&
                    JsonSerializer.Deserialize<ViewModel>(jsSubsb) is ViewModel vmSubsb)
                newItem.SubSbID = Convert.ToInt32($"{vmSubsb["ID"] ?? 0}");

            if (xInput["Center"] is JsonElement jsCenter &&
                    JsonSerializer.Deserialize<ViewModel>(jsCenter) is ViewModel vmCenter)
                newItem.CenterID = Convert.ToInt32($"{vmCenter["ID"] ?? 0}");

            if (xInput["Place"] is JsonElement jsPlace &&
                   JsonSerializer.Deserialize<ViewModel>(jsPlace) is ViewModel vmPlace)
                newItem.PlaceID = Convert.ToInt32($"{vmPlace["ID"] ?? 0}");

            if (xInput["Project"] is JsonElement jsProject &&
                   JsonSerializer.Deserialize<ViewModel>(jsProject) is ViewModel vmProject)
                newItem.ProjectID = Convert.ToInt32($"{vmProject["ID"] ?? 0}");

            // The row currency is required in the same way as on the journal.
            newItem.CurrentCurrency = (ECurrency)Convert.ToInt32($"{xInput["CurrentCurrency"]}");

            // A missing description becomes an empty string, then goes through the same character
            // normalization as the journal comments.
            newItem.Dsc = $"{xInput["Dsc"]}".CalrenorPersianCharNormalization();

            newItem.Debit = Convert.ToDouble(($"{xInput["Debit"]}").ToString(), CultureInfo.InvariantCulture);
            newItem.Credit = Convert.ToDouble(($"{xInput["Credit"]}").ToString(), CultureInfo.InvariantCulture);

            // The TTMS is filled before Validate, so validation sees the row's final tax-book
            // data.
            await ConvertViewModelToTTMS(xInput, newItem);

            // The validation code is not checked here; ChangeStatusJournal validates each row
            // again when confirming and raises the error there.
            newItem.Validate();

            // Only newly created rows are attached; a stored row found above is already in
            // xJournal.Items and was changed in place.
            if (newItem.IsNew)
                xJournal.AddItem(newItem, false);


            return newItem;
        }


        /// <summary>
        /// Copies the tax-book part of a row from the client model onto the row, creating, reusing
        /// or sharing a TTMS object as the IDs dictate. When the tax book is disabled in AppConfig
        /// the row is left untouched, and the TTMS key is ignored.
        /// </summary>
        public async Task ConvertViewModelToTTMS(ViewModel xVmJItem, CJournalItem xJItem)
        {
            if (!AppConfig.Instance().UseTaxBook)
                return;

            JsonElement jsTTMS;
            ViewModel vmTTMS = null;
            // Only a JsonElement is deserialized. A JSON null yields a null model as well, so both
            // "no key" and "null" fall into the removal branch below.
            if (xVmJItem["TTMS"] is JsonElement)
            {
                jsTTMS = (JsonElement)xVmJItem["TTMS"];
                vmTTMS = JsonSerializer.Deserialize<ViewModel>(jsTTMS);
            }
            if (vmTTMS == null)
            {
                // The row's existing TTMS is detached, and the row is flagged NoTTMS with use type
                // None; a row that had no TTMS is left unchanged.
                if (xJItem.TTMS != null)
                {
                    xJItem.TTMS = null;
                    xJItem.NoTTMS = true;
                    xJItem.TTMSUseType = ETTMSJournalItemsUseType.None;
                }
                return;
            }
            // Stored IDs are positive, and negative received IDs are temporary client keys.
            // receivedPersistID clamps them to 0, so a temporary key never counts as a match to a
            // stored TTMS.
            int persistedID = xJItem.TTMS?.ID ?? 0;
            int receivedID = Convert.ToInt32($"{vmTTMS["ID"] ?? 0}");
            int receivedPersistID = receivedID > 0 ? receivedID : 0;
            // The chapter type only matters when a new TTMS has to be created through
            // GetNewTTMSFactory.
            ETTMSChapter chapterType = (ETTMSChapter)Convert.ToInt32($"{vmTTMS["TTMSChapterType"]}");

            if (receivedID < 0)
            {
                // The search covers every row of the same journal, including rows converted
                // earlier in this request. The first match is shared by reference, so both rows
                // point at one TTMS object, and the remaining fields are not copied again.
                CTTMSBase repetitiveTTMS = xJItem.Journal.Items.Where(w => (w.TTMS?.ID ?? 0) == receivedID)?.FirstOrDefault()?.TTMS;
                if (repetitiveTTMS != null)
                {
                    xJItem.TTMS = repetitiveTTMS;
                    xJItem.TTMSUseType = (ETTMSJournalItemsUseType)Convert.ToInt32($"{xVmJItem["TTMSUseType"]}");
                    return;
                }
            }


            // The stored TTMS is reused only when both IDs are equal and non-zero. Examples:
            // stored 5 and received 5 reuse it; stored 5 and received 0 create a new one; stored 0
            // and received -3 also create a new one.
            CTTMSBase ttms = persistedID == receivedPersistID && persistedID + receivedPersistID != 0
                                ? xJItem.TTMS
                                : GetNewTTMSFactory(xJItem, chapterType);
            // A brand-new TTMS takes the client's negative key, so later rows in the same request
            // can find and share it through the lookup above.
            if (ttms.IsNew && receivedID < 0)
                ttms.ID = receivedID;

            // Follows the journal's GenericDoc, or null when the row has no journal.
            ttms.GenericDoc = xJItem.Journal?.GenericDoc;

            // TTMSUseType must be present whenever a TTMS model is sent; NoTTMS is optional and
            // keeps its previous value when absent.
            xJItem.TTMSUseType = (ETTMSJournalItemsUseType)Convert.ToInt32($"{xVmJItem["TTMSUseType"]}");
            if (xVmJItem["NoTTMS"] is not null)
                xJItem.NoTTMS = Convert.ToBoolean($"{xVmJItem["NoTTMS"]}");

            // The person is reloaded only for a non-zero ID; a zero or missing ID leaves the
            // TTMS's current person in place.
            if (vmTTMS["Person"] is JsonElement)
            {
                JsonElement jsPerson = (JsonElement)vmTTMS["Person"];
                ViewModel vmPerson = JsonSerializer.Deserialize<ViewModel>(jsPerson);
                int personID = Convert.ToInt32($"{vmPerson["ID"] ?? 0}");
                if (personID != 0)
                {
                    CPerson person = await CPersistable.GetAsync<CPerson>(personID);
                    ttms.Person = person;
                }
            }
            ttms.PersonNameComments = $"{vmTTMS["PersonNameComments"]}";


            // DocNo follows the same rule as on the journal: zero keeps the existing number.
            int docNo = Convert.ToInt32($"{vmTTMS["DocNo"] ?? 0}");
            if (docNo != 0)
                ttms.DocNo = Convert.ToInt32($"{vmTTMS["DocNo"] ?? 0}");
            ttms.DocDate = $"{vmTTMS["DocDate"]}";
            ttms.BillNo = $"{vmTTMS["BillNo"]}";
            ttms.BillDate = $"{vmTTMS["BillDate"]}";
            // Absent boolean keys fall back to false before conversion, so an absent flag clears
            // the value rather than keeping it.
            ttms.IsReported = Convert.ToBoolean($"{vmTTMS["IsReported"] ?? false}");
            ttms.IsNotForReport = Convert.ToBoolean($"{vmTTMS["IsNotForReport"] ?? false}");
            ttms.PayTaxToll = Convert.ToBoolean($"{vmTTMS["PayTaxToll"] ?? false}");
            ttms.IncludeTaxToll = Convert.ToBoolean($"{vmTTMS["IncludeTaxToll"] ?? false}");
            ttms.IsReturned = Convert.ToBoolean($"{vmTTMS["IsReturned"] ?? false}");
            ttms.Comment = $"{vmTTMS["Comment"]}";
            // These conversions use the invariant culture, as Debit and Credit on the row do.
            ttms.TaxDeductionAmount = Convert.ToDouble($"{vmTTMS["TaxDeductionAmount"] ?? 0}", CultureInfo.InvariantCulture);
            ttms.Amount = Convert.ToDouble($"{vmTTMS["Amount"] ?? 0}", CultureInfo.InvariantCulture);
            ttms.AmountOfDiscount = Convert.ToDouble($"{vmTTMS["AmountOfDiscount"] ?? 0}", CultureInfo.InvariantCulture);
            ttms.TTMSGoodTitle = $"{vmTTMS["TTMSGoodTitle"]}";
            ttms.TTMSGoodCode = $"{vmTTMS["TTMSGoodCode"]}";
            // A missing GoodType becomes enum value 0.
            ttms.GoodType = (ECTTMSGoodType)Convert.ToInt32($"{vmTTMS["GoodType"] ?? 0}");
            ttms.Tax = Convert.ToDouble($"{vmTTMS["Tax"] ?? 0}", CultureInfo.InvariantCulture);
            ttms.Toll = Convert.ToDouble($"{vmTTMS["Toll"] ?? 0}", CultureInfo.InvariantCulture);
            ttms.OtherToll = Convert.ToDouble($"{vmTTMS["OtherToll"] ?? 0}", CultureInfo.InvariantCulture);
            ttms.Displayed = Convert.ToBoolean($"{vmTTMS["Displayed"] ?? false}");
            ttms.ReportSegmentTitle = $"{vmTTMS["ReportSegmentTitle"]}";
            ttms.IsLargeAmount = Convert.ToBoolean($"{vmTTMS["IsLargeAmount"] ?? false}");

            // The subtype chains use the same branches and keys as ConvertTTMSToViewModel, so
            // field names must be changed in both places together.
            if (ttms is CTTMSPurchase ttmsPurchase)
            {
                ttmsPurchase.IsViaAgent = Convert.ToBoolean($"{vmTTMS["IsViaAgent"] ?? false}");
                ttmsPurchase.IsSumTotal = Convert.ToBoolean($"{vmTTMS["IsSumTotal"] ?? false}");
            }
            else if (ttms is CTTMSSale ttmsSale)
            {
                ttmsSale.IsViaAgent = Convert.ToBoolean($"{vmTTMS["IsViaAgent"] ?? false}");
                ttmsSale.IsSumTotal = Convert.ToBoolean($"{vmTTMS["IsSumTotal"] ?? false}");
            }
            else if (ttms is CTTMSRent ttmsRent)
            {
                ttmsRent.PaymentSubject = (ECTTMSPaymentSubject)Convert.ToInt32($"{vmTTMS["PaymentSubject"] ?? 0}");

                // The rental is reassigned on every save from the nested object's ID, with 0 used
                // when the key is absent, so the lookup result replaces any earlier rental.
                int rentalID = vmTTMS["Rental"] is JsonElement jsRental
                    ? Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(jsRental)?.GetValue("ID") ?? 0}")
                    : 0;
                ttmsRent.Rental = await CPersistable.GetAsync<CTTMSRental>(rentalID);

            }
            else if (ttms is CTTMSContractIn ttmsContractIn)
            {
                // For both contract directions the contract is reloaded by ID on every save, in
                // the same way as the rental above.
                ttmsContractIn.ContractReportType = (EContractReportType)Convert.ToInt32($"{vmTTMS["ContractReportType"] ?? 0}");
                int contractID = vmTTMS["Contract"] is JsonElement jsContract
                    ? Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(jsContract)?.GetValue("ID") ?? 0}")
                    : 0;
                ttmsContractIn.Contract = await CPersistable.GetAsync<CTTMSContract>(contractID);
            }
            else if (ttms is CTTMSContractOut ttmsContractOut)
            {
                // PrePay exists only on the outgoing-contract subtype.
                ttmsContractOut.PrePay = Convert.ToDouble($"{vmTTMS["PrePay"] ?? 0}", CultureInfo.InvariantCulture);
                int contractID = vmTTMS["Contract"] is JsonElement jsContract
                    ? Convert.ToInt32($"{JsonSerializer.Deserialize<ViewModel>(jsContract)?.GetValue("ID") ?? 0}")
                    : 0;
                ttmsContractOut.Contract = await CPersistable.GetAsync<CTTMSContract>(contractID);
            }
            else if (ttms is CTTMSImport ttmsImport)
            {
                ttmsImport.ImportPurchaseType = (ECTTMSImportPurchaseType)Convert.ToInt32($"{vmTTMS["ImportPurchaseType"] ?? 0}");
            }
            else if (ttms is CTTMSExport ttmsExport)
            {
                ttmsExport.ExportSaleType = (ECTTMSExportSaleType)Convert.ToInt32($"{vmTTMS["ExportSaleType"] ?? 0}");
            }


            // This chain is tested independently of the one above, so one TTMS can receive fields
            // from a branch of each chain.
            if (ttms is CTTMSContracting ttmsContracting)
            {
                ttmsContracting.ContractBillConfrimDate = $"{vmTTMS["ContractBillConfrimDate"]}";
                ttmsContracting.ConfimedBillAmount = Convert.ToDouble($"{vmTTMS["ConfimedBillAmount"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsContracting.Insure = Convert.ToDouble($"{vmTTMS["Insure"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsContracting.PerformanceDeposit = Convert.ToDouble($"{vmTTMS["PerformanceDeposit"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsContracting.Alalhesab = Convert.ToDouble($"{vmTTMS["Alalhesab"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsContracting.OtherDeductions = Convert.ToDouble($"{vmTTMS["OtherDeductions"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsContracting.Deductible = Convert.ToDouble($"{vmTTMS["Deductible"] ?? 0}", CultureInfo.InvariantCulture);
            }
            else if (ttms is CTTMSImportExport ttmsImportExport)
            {

                ttmsImportExport.DeliverAddress = $"{vmTTMS["DeliverAddress"]}";
                ttmsImportExport.City = $"{vmTTMS["City"]}";
                ttmsImportExport.State = $"{vmTTMS["State"]}";
                ttmsImportExport.CountryCode = $"{vmTTMS["CountryCode"]}";
                // CuretageNO, LCNO and both customs codes are stored as doubles and parsed with
                // the invariant culture like the amounts.
                ttmsImportExport.CuretageNO = Convert.ToDouble($"{vmTTMS["CuretageNO"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.CuretageDate = $"{vmTTMS["CuretageDate"]}";
                ttmsImportExport.LCNO = Convert.ToDouble($"{vmTTMS["LCNO"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.LCDate = $"{vmTTMS["LCDate"]}";
                ttmsImportExport.EvaluationCustomsCode = Convert.ToDouble($"{vmTTMS["EvaluationCustomsCode"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.InputOutputCustomsCode = Convert.ToDouble($"{vmTTMS["InputOutputCustomsCode"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.AmountAccordingLicence = Convert.ToDouble($"{vmTTMS["AmountAccordingLicence"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.AmountAccordingLicenceCurrencyRate = Convert.ToDouble($"{vmTTMS["AmountAccordingLicenceCurrencyRate"] ?? 0}", CultureInfo.InvariantCulture);
                // Enum fields default to value 0 when absent, as in the base fields above.
                ttmsImportExport.Currency = (ECurrency)Convert.ToInt32($"{vmTTMS["Currency"] ?? 0}");
                ttmsImportExport.CurrencyState = (ETTMSCurrencyState)Convert.ToInt32($"{vmTTMS["CurrencyState"] ?? 0}");
                ttmsImportExport.AmountCurrency = Convert.ToDouble($"{vmTTMS["AmountCurrency"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.AmountCurrencyRate = Convert.ToDouble($"{vmTTMS["AmountCurrencyRate"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.AmountOfDiscountCurrency = Convert.ToDouble($"{vmTTMS["AmountOfDiscountCurrency"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.AmountOfDiscountCurrencyRate = Convert.ToDouble($"{vmTTMS["AmountOfDiscountCurrencyRate"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.TaxCurrency = Convert.ToDouble($"{vmTTMS["TaxCurrency"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.TaxCurrencyRate = Convert.ToDouble($"{vmTTMS["TaxCurrencyRate"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.TollCurrency = Convert.ToDouble($"{vmTTMS["TollCurrency"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.TollCurrencyRate = Convert.ToDouble($"{vmTTMS["TollCurrencyRate"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.OtherTollCurrency = Convert.ToDouble($"{vmTTMS["OtherTollCurrency"] ?? 0}", CultureInfo.InvariantCulture);
                ttmsImportExport.OtherTollCurrencyRate = Convert.ToDouble($"{vmTTMS["OtherTollCurrencyRate"] ?? 0}", CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// NewTTMS receives this method's copy of the row by reference and is expected to set its
        /// TTMS. The method returns that property, so the row already holds the new TTMS when
        /// ConvertViewModelToTTMS starts filling it.
        /// </summary>
        public CTTMSBase GetNewTTMSFactory(CJournalItem xItem, ETTMSChapter xChapter)
        {
            CTaxBookMgr.Instance().NewTTMS(ref xItem, xChapter);
            return xItem.TTMS;
        }
        #endregion

        #region Journal <=> viewmodel converter        
        /// <summary>
        /// Converts all properties of Journal document except items
        /// </summary>        
        public ViewModel ConvertJournalToViewModel(CJournal journal)
        {
            // journal must be non-null, because ID and several other members are read without null
            // checks; the same holds for GenericDoc and GenLdItems. Readonly is the inverse of
            // CanEdit.
            return new ViewModel
            {
                { "ID", journal.ID },
                { "CurrentCurrency", journal?.CurrentCurrency??ECurrency.IRR},
                { "CurrencyAgreementRate", journal?.CurrencyAgreementRate ?? "" },
                { "CurrentCurrencyTitle", journal?.CurrentCurrencySymbol + " - "+journal?.CurrentCurrencyTitle },
                { "DocNo", journal.DocNo },
                { "DocType", journal.DocType },
                { "ObjVer", journal.ObjVer },
                { "UserAllowConfirm", journal?.UserAllowConfirm() ?? false },
                { "Comments", journal.Comments },
                { "DocDate", journal.DocDate},
                { "DocKind", journal.DocKind},
                { "DocStatus", (int)journal.DocStatus},
                { "DocStatusTitle", journal.DocStatusTitle},
                { "DocDescription", journal.DocDescription},
                { "JournalType", (int)journal.JournalType },
                { "JournalTypeTitle", journal.JournalTypeTitle },
                { "Readonly", !journal.CanEdit },
                { "HasGenLdItems", journal.GenLdItems.Any() },
                { "GenericDoc", new ViewModel {{ "GenLdRefNo", journal.GenericDoc.GenLdRefNo}}},
                {"AttachmentCount", journal.AttachmentCount},
                {
                    "Items",
                    (new ViewModel[journal.Items.Count]).Let(it =>
                    {
                        // Fills the pre-sized array in list order, so array index i matches
                        // position i of Items, and each row goes through
                        // ConvertJournalItemToViewModel.
                        for (var i = 0; i < journal.Items.Count; i++)
                        {
                            {
                                var item = journal.Items.ToList()[i];
                                it[i] = ConvertJournalItemToViewModel(item);
                            }
                        }
                    })
                }
            };
        }

        /// <summary>
        /// Produces the nested shape that ConvertJsonElementToJournalItem reads back: each
        /// reference is an object with an ID. Zero codes for SubSb, Place, Center and Project
        /// become empty strings, while the account code is always a string. The TTMS goes through
        /// ConvertTTMSToViewModel and may be null.
        /// </summary>
        public ViewModel ConvertJournalItemToViewModel(CJournalItem xjournalItem)
        {
            return new ViewModel {
                { "ID", xjournalItem.ID },
                { "CurrentCurrencyRate", xjournalItem.CurrentCurrencyRate},
                { "RowNo", xjournalItem.RowNo},
                { "Dsc", xjournalItem.Dsc },
                { "NoTTMS", xjournalItem.NoTTMS },
                { "TTMSUseType", xjournalItem.TTMSUseType },
                { "CanTTMS", xjournalItem.CanTTMS },
                { "TTMS", ConvertTTMSToViewModel(xjournalItem.TTMS) },
                {
                    "Account",new ViewModel{{ "ID", xjournalItem.AccountID},
                                            { "TTMSChapterType", xjournalItem.Account?.TTMSChapterType},
                                            { "Code",xjournalItem.AccountCode.ToString()},
                                            { "CodeName", xjournalItem.AccountCodeName},
                                            { "IsLeaf", xjournalItem.Account?.IsLeaf??false},
                                            { "HasSubSb", xjournalItem.Account?.HasSubSb??false},
                                            { "HasCenter", xjournalItem.Account?.HasCenter??false},
                                            { "HasProject", xjournalItem.Account?.HasProject??false},
                                            { "HasMultiCurrency", xjournalItem.Account?.HasMultiCurrency??false},
                    }
                },
                {
                    "SubSb",new ViewModel{{ "ID", xjournalItem.SubSbID},
                                        { "Code", xjournalItem.SubSbCode!= 0 ? xjournalItem.SubSbCode.ToString() : ""},
                                        { "CodeName", xjournalItem.SubSbCodeName},
                                        { "IsLeaf", xjournalItem.SubSb?.IsLeaf??false}  }
                },
                {
                    "Place",new ViewModel{{ "ID", xjournalItem.PlaceID},
                                        { "Code", xjournalItem.PlaceCode!= 0 ? xjournalItem.PlaceCode.ToString() : ""},
                                        { "CodeName", xjournalItem.PlaceCodeName},
                                        { "IsLeaf", xjournalItem.Place?.IsLeaf??false}  }
                },
                {
                    "Center",new ViewModel{{ "ID", xjournalItem.CenterID},
                                        { "Code", xjournalItem.CenterCode!= 0 ? xjournalItem.CenterCode.ToString() : ""},
                                        { "CodeName", xjournalItem.CenterCodeName},
                                        { "IsLeaf", xjournalItem.Center?.IsLeaf??false}  }
                },
                {
                    "Project",new ViewModel{{ "ID", xjournalItem.ProjectID},
                                        { "Code", xjournalItem.ProjectCode!= 0 ? xjournalItem.ProjectCode.ToString() : ""},
                                        { "CodeName", xjournalItem.ProjectCodeName},
                                        { "IsLeaf", xjournalItem.Project?.IsLeaf??false}  }
                },
                { "CurrentCurrency", xjournalItem?.CurrentCurrency??ECurrency.IRR},
                { "CurrentCurrencySymbol", xjournalItem?.CurrentCurrencySymbol??""},
                { "Credit", xjournalItem.Credit},
                { "Debit", xjournalItem.Debit}
            };
        }


        /// <summary>
        /// Returns null when the tax book is off or the row has no TTMS. A client that sends that
        /// null back makes ConvertViewModelToTTMS detach any TTMS, but only while the tax book is
        /// enabled.
        /// </summary>
        public ViewModel ConvertTTMSToViewModel(CTTMSBase xTTMS)
        {
            if (!AppConfig.Instance().UseTaxBook || xTTMS == null)
                return null;

            // The signed amounts, totals, creator name and SubAggregatedTTMS are output only;
            // ConvertViewModelToTTMS does not read them. The person's address, economical code and
            // SSN come from the TTMS's own Person* properties rather than from the person record.
            ViewModel vmTTMS = new()
            {
                {"ID", xTTMS.ID },
                    {"IsIdle", xTTMS.IsIdle },
                    {"SubSb", xTTMS.SubSb == null
                        ? null
                        : new ViewModel{{   "ID", xTTMS.SubSb.ID},
                                        { "Code", xTTMS.SubSb?.Code==0 ? "" : xTTMS.SubSb?.Code.ToString()},
                                        { "CodeName", xTTMS.SubSb?.CodeName },
                                        { "IsLeaf", xTTMS.SubSb?.IsLeaf??false}  }
                    },
                    {"Person", xTTMS.Person == null
                                ? null
                                : new ViewModel { {  "ID",         xTTMS.Person.ID},
                                                    {   "Code",         xTTMS.Person.Code},
                                                    {   "IBNO",         xTTMS.Person.IBNO},
                                                    {   "Address",      xTTMS.PersonAddress},
                                                    {   "EconomicalCode",      xTTMS.PersonEconomicalCode},
                                                    {  "Name",         xTTMS.Person.Name },
                                                    {  "FName",        xTTMS.Person.FName },
                                                    {  "LName",        xTTMS.Person.LName },
                                                    {  "CompanyName",  xTTMS.Person?.CompanyName },
                                                    {  "IsReal",       xTTMS.Person.IsReal },
                                                    {  "IsLegal",      xTTMS.Person.IsLegal },
                                                    {  "Mobile",       xTTMS.Person.Mobile },
                                                    {  "AccountNo",       xTTMS.Person.AccountNo},
                                                    {  "SSN",          xTTMS.PersonSSN },
                                                    {  "Comments",     xTTMS.Person?.Comments },
                                                    {  "CurrentCurrency",xTTMS.Person?.CurrentCurrency},
                                                    {  "HasMultiCurrency",xTTMS.Person?.HasMultiCurrency}
                                }
                    },
                    {"PersonNameComments", xTTMS.PersonNameComments},
                    {"DocNo", xTTMS.DocNo},
                    {"DocDate", xTTMS.DocDate},
                    {"DocType",xTTMS.DocType },
                    {"CreatorName", xTTMS.CreatorName },
                    {"BillNo", xTTMS.BillNo},
                    {"BillDate", xTTMS.BillDate},
                    {"IsReported", xTTMS.IsReported},
                    {"IsNotForReport", xTTMS.IsNotForReport},
                    {"PayTaxToll", xTTMS.PayTaxToll},
                    {"IncludeTaxToll", xTTMS.IncludeTaxToll},
                    {"IsReturned", xTTMS.IsReturned},
                    {"Comment", xTTMS.Comment},
                    {"TaxDeductionAmount", xTTMS.TaxDeductionAmount},
                    {"Amount", xTTMS.Amount},
                    {"AmountOfDiscount", xTTMS.AmountOfDiscount},
                    {"TTMSGoodTitle", xTTMS.TTMSGoodTitle},
                    {"TTMSGoodCode", xTTMS.TTMSGoodCode},
                    {"GoodType", xTTMS.GoodType},
                    {"Tax", xTTMS.Tax},
                    {"Toll", xTTMS.Toll},
                    {"OtherToll", xTTMS.OtherToll},
                    {"AmountSigned", xTTMS.AmountSigned},
                    {"AmountOfDiscountSigned", xTTMS.AmountOfDiscountSigned},
                    {"TaxSigned", xTTMS.TaxSigned},
                    {"TollSigned", xTTMS.TollSigned},
                    {"OtherTollSigned", xTTMS.OtherTollSigned},
                    {"Total", xTTMS.Total},
                    {"TotalSigned", xTTMS.TotalSigned},
                    {"Displayed", xTTMS.Displayed},
                    { "SubAggregatedTTMS",xTTMS.SubAggregatedTTMS},
                    { "ReportSegmentTitle",xTTMS.ReportSegmentTitle},
                    {"IsLargeAmount",xTTMS.IsLargeAmount},
                    { "TTMSChapterType",xTTMS.TTMSChapterType}
                };
            // The subtype branches mirror the input converter. Only the branch matching the
            // concrete type adds keys, and the client model simply lacks the others.
            if (xTTMS is CTTMSPurchase ttmsPurchase)
            {
                vmTTMS["IsViaAgent"] = ttmsPurchase.IsViaAgent;
                vmTTMS["IsSumTotal"] = ttmsPurchase.IsSumTotal;
            }
            else if (xTTMS is CTTMSSale ttmsSale)
            {
                vmTTMS["IsViaAgent"] = ttmsSale.IsViaAgent;
                vmTTMS["IsSumTotal"] = ttmsSale.IsSumTotal;
            }
            else if (xTTMS is CTTMSRent ttmsRent)
            {
                vmTTMS["PaymentSubject"] = ttmsRent.PaymentSubject;
                // The rental's person is nested in full, and here the address, economical code and
                // SSN are taken from the person record itself.
                vmTTMS["Rental"] = ttmsRent.Rental == null
                    ? null
                    : new ViewModel
                    {
                        { "ID", ttmsRent.Rental.ID},
                        { "RentSideTypeTitle", ttmsRent.Rental.RentSideTypeTitle},
                        { "TelCode", ttmsRent.Rental.TelCode },
                        { "Tel",ttmsRent.Rental.Tel },
                        { "PostalCode", ttmsRent.Rental.PostalCode },

                        {
                            "Person", ttmsRent.Rental.Person == null
                                    ? null
                                    : new ViewModel    {
                                                            {   "ID",               ttmsRent.Rental.Person.ID},
                                                            {   "Code",             ttmsRent.Rental.Person.Code},
                                                            {   "IBNO",             ttmsRent.Rental.Person.IBNO},
                                                            {   "Address",          ttmsRent.Rental.Person.Address},
                                                            {   "EconomicalCode",   ttmsRent.Rental.Person.EconomicalCode},
                                                            {   "Name",             ttmsRent.Rental.Person.Name },
                                                            {   "FName",            ttmsRent.Rental.Person.FName },
                                                            {   "LName",            ttmsRent.Rental.Person.LName },
                                                            {   "CompanyName",      ttmsRent.Rental.Person?.CompanyName },
                                                            {   "IsReal",           ttmsRent.Rental.Person.IsReal },
                                                            {   "IsLegal",          ttmsRent.Rental.Person.IsLegal },
                                                            {   "Mobile",           ttmsRent.Rental.Person.Mobile },
                                                            {   "AccountNo",        ttmsRent.Rental.Person.AccountNo},
                                                            {   "SSN",              ttmsRent.Rental.Person.SSN },
                                                            {   "Comments",         ttmsRent.Rental.Person?.Comments },
                                                            {   "CurrentCurrency",  ttmsRent.Rental.Person?.CurrentCurrency},
                                                            {   "HasMultiCurrency", ttmsRent.Rental.Person?.HasMultiCurrency}
                                                        }
                        }
                    };
            }
            else if (xTTMS is CTTMSContractIn ttmsContractIn)
            {
                vmTTMS["ContractReportType"] = ttmsContractIn.ContractReportType;
                // A contract is sent with its key fields and the full counterparty person, or null
                // when no contract is linked.
                vmTTMS["Contract"] = ttmsContractIn.Contract == null
                    ? null
                    : new ViewModel
                    {
                        { "ID",ttmsContractIn.Contract.ID },
                        { "Title",    ttmsContractIn.Contract.Title },
                        { "ContractAmount",     ttmsContractIn.Contract.ContractAmount },
                        { "ContractDate",    ttmsContractIn.Contract.ContractDate },
                        { "ContractNo",  ttmsContractIn.Contract.ContractNo },

                        {
                            "PersonSide", ttmsContractIn.Contract.PersonSide == null
                                        ? null
                                        : new ViewModel {   {   "ID",               ttmsContractIn.Contract.PersonSide.ID},
                                                            {   "Code",             ttmsContractIn.Contract.PersonSide.Code},
                                                            {   "IBNO",             ttmsContractIn.Contract.PersonSide.IBNO},
                                                            {   "Address",          ttmsContractIn.Contract.PersonSide.Address},
                                                            {   "EconomicalCode",   ttmsContractIn.Contract.PersonSide.EconomicalCode},
                                                            {   "Name",             ttmsContractIn.Contract.PersonSide.Name },
                                                            {   "FName",            ttmsContractIn.Contract.PersonSide.FName },
                                                            {   "LName",            ttmsContractIn.Contract.PersonSide.LName },
                                                            {   "CompanyName",      ttmsContractIn.Contract.PersonSide?.CompanyName },
                                                            {   "IsReal",           ttmsContractIn.Contract.PersonSide.IsReal },
                                                            {   "IsLegal",          ttmsContractIn.Contract.PersonSide.IsLegal },
                                                            {   "Mobile",           ttmsContractIn.Contract.PersonSide.Mobile },
                                                            {   "AccountNo",        ttmsContractIn.Contract.PersonSide.AccountNo},
                                                            {   "SSN",              ttmsContractIn.Contract.PersonSide.SSN },
                                                            {   "Comments",         ttmsContractIn.Contract.PersonSide?.Comments },
                                                            {   "CurrentCurrency",  ttmsContractIn.Contract.PersonSide?.CurrentCurrency},
                                                            {   "HasMultiCurrency", ttmsContractIn.Contract.PersonSide?.HasMultiCurrency}
                                        }
                        }
                    };
            }
            else if (xTTMS is CTTMSContractOut ttmsContractOut)
            {
                vmTTMS["PrePay"] = ttmsContractOut.PrePay;
                // Same contract shape as for incoming contracts, with PrePay added beside it.
                vmTTMS["Contract"] = ttmsContractOut.Contract == null
                    ? null
                    : new ViewModel
                    {
                        { "ID",ttmsContractOut.Contract.ID },
                        { "Title",    ttmsContractOut.Contract.Title },
                        { "ContractAmount",     ttmsContractOut.Contract.ContractAmount },
                        { "ContractDate",    ttmsContractOut.Contract.ContractDate },
                        { "ContractNo",  ttmsContractOut.Contract.ContractNo },
                        {
                            "PersonSide", ttmsContractOut.Contract.PersonSide == null
                                        ? null
                                        : new ViewModel {    {   "ID",               ttmsContractOut.Contract.PersonSide.ID},
                                                                {   "Code",             ttmsContractOut.Contract.PersonSide.Code},
                                                                {   "IBNO",             ttmsContractOut.Contract.PersonSide.IBNO},
                                                                {   "Address",          ttmsContractOut.Contract.PersonSide.Address},
                                                                {   "EconomicalCode",   ttmsContractOut.Contract.PersonSide.EconomicalCode},
                                                                {   "Name",             ttmsContractOut.Contract.PersonSide.Name },
                                                                {   "FName",            ttmsContractOut.Contract.PersonSide.FName },
                                                                {   "LName",            ttmsContractOut.Contract.PersonSide.LName },
                                                                {   "CompanyName",      ttmsContractOut.Contract.PersonSide?.CompanyName },
                                                                {   "IsReal",           ttmsContractOut.Contract.PersonSide.IsReal },
                                                                {   "IsLegal",          ttmsContractOut.Contract.PersonSide.IsLegal },
                                                                {   "Mobile",           ttmsContractOut.Contract.PersonSide.Mobile },
                                                                {   "AccountNo",        ttmsContractOut.Contract.PersonSide.AccountNo},
                                                                {   "SSN",              ttmsContractOut.Contract.PersonSide.SSN },
                                                                {   "Comments",         ttmsContractOut.Contract.PersonSide?.Comments },
                                                                {   "CurrentCurrency",  ttmsContractOut.Contract.PersonSide?.CurrentCurrency},
                                                                {   "HasMultiCurrency", ttmsContractOut.Contract.PersonSide?.HasMultiCurrency}
                                        }
                        }
                    };
            }
            else if (xTTMS is CTTMSImport ttmsImport)
            {
                vmTTMS["ImportPurchaseType"] = ttmsImport.ImportPurchaseType;
            }
            else if (xTTMS is CTTMSExport ttmsExport)
            {
                vmTTMS["ExportSaleType"] = ttmsExport.ExportSaleType;
            }



            // Like the input side, this chain is tested independently of the subtype chain above.
            if (xTTMS is CTTMSContracting ttmsContracting)
            {

                vmTTMS["ContractBillConfrimDate"] = ttmsContracting.ContractBillConfrimDate;
                vmTTMS["ConfimedBillAmount"] = ttmsContracting.ConfimedBillAmount;
                vmTTMS["Insure"] = ttmsContracting.Insure;
                vmTTMS["PerformanceDeposit"] = ttmsContracting.PerformanceDeposit;
                vmTTMS["Alalhesab"] = ttmsContracting.Alalhesab;
                vmTTMS["OtherDeductions"] = ttmsContracting.OtherDeductions;
                vmTTMS["Deductible"] = ttmsContracting.Deductible;
            }
            else if (xTTMS is CTTMSImportExport ttmsImportExport)
            {
                vmTTMS["DeliverAddress"] = ttmsImportExport.DeliverAddress;
                vmTTMS["City"] = ttmsImportExport.City;
                vmTTMS["State"] = ttmsImportExport.State;
                vmTTMS["CountryCode"] = ttmsImportExport.CountryCode;
                vmTTMS["CuretageNO"] = ttmsImportExport.CuretageNO;
                vmTTMS["CuretageDate"] = ttmsImportExport.CuretageDate;
                vmTTMS["LCNO"] = ttmsImportExport.LCNO;
                vmTTMS["LCDate"] = ttmsImportExport.LCDate;
                vmTTMS["EvaluationCustomsCode"] = ttmsImportExport.EvaluationCustomsCode;
                vmTTMS["InputOutputCustomsCode"] = ttmsImportExport.InputOutputCustomsCode;
                vmTTMS["AmountAccordingLicence"] = ttmsImportExport.AmountAccordingLicence;
                vmTTMS["AmountAccordingLicenceCurrency"] = ttmsImportExport.AmountAccordingLicenceCurrency;
                vmTTMS["AmountAccordingLicenceCurrencyRate"] = ttmsImportExport.AmountAccordingLicenceCurrencyRate;
                vmTTMS["Currency"] = ttmsImportExport.Currency;
                vmTTMS["CurrencyState"] = ttmsImportExport.CurrencyState;
                vmTTMS["AmountCurrency"] = ttmsImportExport.AmountCurrency;
                vmTTMS["AmountCurrencyRate"] = ttmsImportExport.AmountCurrencyRate;
                vmTTMS["AmountOfDiscountCurrency"] = ttmsImportExport.AmountOfDiscountCurrency;
                vmTTMS["AmountOfDiscountCurrencyRate"] = ttmsImportExport.AmountOfDiscountCurrencyRate;
                vmTTMS["TaxCurrency"] = ttmsImportExport.TaxCurrency;
                vmTTMS["TaxCurrencyRate"] = ttmsImportExport.TaxCurrencyRate;
                vmTTMS["TollCurrency"] = ttmsImportExport.TollCurrency;
                vmTTMS["TollCurrencyRate"] = ttmsImportExport.TollCurrencyRate;
                vmTTMS["OtherTollCurrency"] = ttmsImportExport.OtherTollCurrency;
                vmTTMS["OtherTollCurrencyRate"] = ttmsImportExport.OtherTollCurrencyRate;
            }

            return vmTTMS;
        }

        #endregion

        #region سند عمليات مالي    

        /// <summary>
        /// Same pattern as GetJournalList, with a GenLd side view whose factory delegate returns
        /// null.
        /// </summary>
        public IFormFieldContainer ViewGenldsDocs(ViewModel xFiltersValue = null)
        {
            IFormFieldContainer fields = new FormFieldCollection()
                        .AddGenLdSideView(() => null)
                        .Reset();
            fields.BuildControls();
            if (xFiltersValue != null)
                fields.SetValues(xFiltersValue);
            return fields;
        }

        public Task<IList<CGenLdItem>> GetGenericDocItems(int xID)
        {
            // The items are fetched synchronously and wrapped in a completed task, so the await
            // does not yield.
            return Task.FromResult(CGenericDoc.GetItems(xID));
        }

        #endregion


        #region لیست اسناد حسابداری
        /// <summary>
        /// Same pattern as GetJournalList, with the document side view.
        /// </summary>
        public IFormFieldContainer GetGenldList(ViewModel xFiltersValue = null)
        {
            IFormFieldContainer fields = new FormFieldCollection()
                        .AddDocumentSideView()
                        .Reset();
            fields.BuildControls();
            if (xFiltersValue != null)
                fields.SetValues(xFiltersValue);
            return fields;
        }

        /// <summary>
        /// There is no await in the body, so the kernel call runs synchronously on the caller's
        /// thread. Failures are rethrown as a plain Exception carrying only the message.
        /// </summary>
        public async Task<IList<CGenLdItem>> GetGenldItems(int xGenNo, string xDate, Int32 xGenLdRefNo, EDocKind xDocKind)
        {
            try
            {
                return CKernelMgr.Instance().GetGenldItemsList(xGenNo, xDate, xGenLdRefNo, xDocKind);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Renumbering is delegated to CKernelMgr; on success a fixed localized message is
        /// returned.
        /// </summary>
        public string ReArrangeGenLdNos()
        {
            try
            {
                CKernelMgr.Instance().ReArrangeGenLdNos();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return "انجام شد";
        }

        /// <summary>
        /// On success the result is always an empty string.
        /// </summary>
        public string ReArrangeGenNo45()
        {
            string result = "";
            try
            {
                CKernelMgr.Instance().ReArrangeGenNo45();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Passes through to CKernelMgr; UserSelectedNo is optional and forwarded unchanged.
        /// </summary>
        public Tuple<IList<Int32>, Int32> SetGenNo(IList<GenericDocProxy> xPrevGenNoList, Int32? UserSelectedNo = null)
        {
            try
            {
                return CKernelMgr.Instance().SetGenNo(xPrevGenNoList, UserSelectedNo);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same pass-through shape as SetGenNo, for the GenLd reference numbers.
        /// </summary>
        public Tuple<IList<Int32>, Int32> SetGenLdRefNo(IList<GenericDocProxy> xDocs, Int32? UserSelectedNo = null)
        {
            try
            {
                return CKernelMgr.Instance().SetGenLdRefNo(xDocs, UserSelectedNo);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Checks only the kernel's DefaultYear.
        /// </summary>
        public IList<CRptControlGenNoItem> GenNo2Errors()
        {
            CFYear year = CKernelMgr.Instance().DefaultYear;
            return CKernelMgr.Instance().GenNo2Errors(year);
        }

        /// <summary>
        /// Moves journal rows from one set of account, SubSb, center, project and place to another
        /// in CBookMgr. Rows are selected by a document-number range and by doc kind, with the date
        /// range and draft-only flag passed through. A fixed localized message is returned on
        /// success.
        /// </summary>
        public string ChangeGenldAccounts(string xFromDate, string xToDate, string xFromDocNo, string xToDocNo,
                                            int xDocKind, int xSrcAccountID = 0, int xSrcSubSbID = 0,
                                            int xSrcCenterID = 0, int xSrcProjectID = 0, int xSrcPlaceID = 0,
                                            int xDestAccountID = 0, int xDestSubSbID = 0,
                                            int xDestCenterID = 0, int xDestProjectID = 0, int xDestPlaceID = 0, bool xDraftOnly = false)
        {
            // The "{0}" placeholders are left in the condition for ChangeJournalAccounts to fill.
            // A positive xDocKind becomes a bit-mask test, and otherwise the access manager's
            // doc-kind condition limits the rows to the kinds it allows.
            string cnd = Condition.Merge(Condition.Make("{0}.GenericDoc.DocNo", xFromDocNo, xToDocNo),
                                                xDocKind > 0 ? Condition.MakeBitMask<EDocKind>("{0}.GenericDoc.DocKind", xDocKind)
                                                : AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind"), true);
            CBookMgr.Instance().ChangeJournalAccounts(cnd, xFromDate, xToDate, xSrcAccountID, xSrcSubSbID,
                                                        xSrcCenterID, xSrcProjectID, xSrcPlaceID,
                                                        xDestAccountID, xDestSubSbID,
                                                        xDestCenterID, xDestProjectID, xDestPlaceID, xDraftOnly);
            return "انجام شد";
        }

        #endregion


        #region بستن و تسویه حساب

        /// <summary>
        /// بستن حسابهاي موقت  
        /// تاريخ و شماره سند
        /// </summary>
        /// <returns></returns>
        public async Task<ViewModel> EndingTempAccounts(string xToDate, int xDocNo)
        {
            // The current year's profit-and-loss account must be configured and must be a leaf, or
            // nothing is attempted.
            if (CKernelMgr.Instance().BenefitLossAccount == null ||
                !CKernelMgr.Instance().BenefitLossAccount.IsLeaf)
                throw new Exception(Resource.CalrenorExtensionMethods.Translate("حساب معين سود و زيان سال جاري در پارامترهاي سيستم نامشخص است"));

            // Stays null until a journal has been built, so rollback and close run only when a
            // session exists.
            DBSession? dbs = null;
            ViewModel result = null;
            try
            {
                CJournal journal = CBookMgr.Instance().GetNewJournal(null, EDocKind.General, null);
                journal.DocDate = xToDate;
                journal.DocNo = xDocNo;
                // With a Persian culture and inventory enabled, the user is asked to confirm
                // through CMessengerMgr first; a refusal returns null and nothing is saved.
                if (AppConfig.Instance().CultureIsFa &&
                    AppConfig.Instance().UseInventory &&
                    !CMessengerMgr.Instance().ShowConfirm(Resource.CalrenorExtensionMethods.Translate("لطفا از انجام قيمت گذاري بصورت كامل و انبارگرداني در صورت نياز در سيستم انبار تا تاريخ بستن حساب موقت اطمينان حاصل نماييد تا در محاسبه هزينه ها اعمال گردد.آيا عمليات ادامه يابد؟")))
                    result = await Task.FromResult<ViewModel?>(null);
                else
                {
                    // CBookMgr fills the new journal's rows by reference.
                    CBookMgr.Instance().EndingTempAccounts(ref journal);

                    dbs = new DBSession(false, true);
                    // Validate returns 0 on success; any other code is read as an EJournalError
                    // mask for the error message.
                    int err = journal.Validate(false, dbs);
                    if (err == 0)
                    {
                        journal.Save(dbs);
                        await dbs.CommitAsync();

                        // The log entry is written only after a successful commit and records the
                        // journal's date, number and ID.
                        await Log.AddLogAsync("BOOK", CBookMgr.Instance().JournalTitle, journal.DocDate, journal.DocNo,
                                    Resource.CalrenorExtensionMethods.Translate("تا تاريخ ") + journal.DocDate, Resource.CalrenorExtensionMethods.Translate("بستن حسابهاي موقت"), journal.ID);
                        string xResult = Resource.CalrenorExtensionMethods.Translate("نتيجه عمليات در {0} ثبت شد", journal.DocDescription);
                        // ID is 0 when the journal ended up with no rows, so the client has
                        // nothing to open.
                        result = new ViewModel {
                        { "result", xResult },
                        { "ID", journal?.Items?.Count > 0 ? journal?.ID : 0 }
                        };
                    }
                    else
                        throw new Exception(CJournal.GetErrorMessage((EJournalError)err));
                }
            }
            catch (Exception ex)
            {
                // Rolls back any started work, then rethrows only the message.
                if (dbs is not null)
                    await dbs?.RollbackAsync();
                throw new Exception(ex.Message);
            }
            finally
            {
                // Closes the session on every path once it has been created.
                if (dbs is not null)
                    await dbs.CloseAsync();
            }
            return result;
        }


        /// <summary>
        /// گرد کردن سر حساب  
        /// در تاريخ جاري
        /// </summary>
        /// <returns></returns>
        public async Task<string> RoundAccounts(string xToDate, int xDocNo)
        {
            // Same flow as EndingTempAccounts, except that a journal without rows is reported as
            // an error before any session is opened, and the result is only the message.
            DBSession? dbs = null;
            try
            {
                CJournal journal = CBookMgr.Instance().GetNewJournal(null, EDocKind.General, null);
                journal.DocDate = xToDate;
                journal.DocNo = xDocNo;
                // CBookMgr fills the rows by reference; after it returns, the rows are counted to
                // decide whether anything was found.
                CBookMgr.Instance().RoundAccountsRemain(ref journal);
                if (journal?.Items?.Count == 0)
                {
                    throw new Exception(Resource.CalrenorExtensionMethods.Translate("موردي يافت نشد"));
                }
                dbs = new DBSession(false, true);
                // A non-zero validation code becomes an exception, which the catch below turns
                // into a rollback and a rethrow.
                int err = journal.Validate(false, dbs);
                if (err == 0)
                {
                    journal.Save(dbs);
                    await dbs.CommitAsync();

                    // Logged after the commit, with the journal's date, number and ID.
                    Log.AddLog("BOOK", CBookMgr.Instance().JournalTitle, journal.DocDate, journal.DocNo,
                                Resource.CalrenorExtensionMethods.Translate("تا تاريخ ") + journal.DocDate, Resource.CalrenorExtensionMethods.Translate("بستن حسابهاي موقت"), journal.ID);
                    return Resource.CalrenorExtensionMethods.Translate("نتيجه عمليات در {0} ثبت شد", journal.DocDescription);
                }
                else
                    throw new Exception(CJournal.GetErrorMessage((EJournalError)err));
            }
            catch (Exception ex)
            {
                // Rolls back only when the session was opened, which happens after the
                // empty-journal check.
                if (dbs is not null)
                   await dbs?.RollbackAsync();
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// بستن حسابها   
        /// تاريخ و شماره سند
        /// از تاريخ تا تاريخ
        /// حساب هاي مشمول (0 = همه)
        /// تفضيل هاي مشمول (0 = همه)
        /// محاسبه حسابها با محاسبه آن 1   
        /// در حساب
        /// تفضيل
        /// </summary>
        /// <returns></returns>
        public async Task<ViewModel> ClosingAccounts(string xJournalDate, int xJournalDocNo, string xFromDate, string xToDate,
                                                    int[] xSrcAccountIDs, int[] xSrcSubSbIDs,
                                                    int[] xSrcPlaceIDs, int[] xSrcCenterIDs, int[] xSrcProjectIDs,
                                                    int xDestAccountID, int xDestSubSbID,
                                                    int xDestPlaceID, int xDestCenterID, int xDestProjectID)
        {
            // At least one source account is required; the other source lists may be null or
            // empty.
            if ((xSrcAccountIDs?.Count() ?? 0) == 0)
            {
                throw new CException(ResourceMgr.Instance().GetString("حساب مبدا انتخاب نشده است"));
            }
            // One IN condition per source list, merged together, then combined with the ItemDate
            // range; the "{0}" placeholders are left for CBookMgr to fill.
            string subSbCnd = Condition.Merge(Condition.MakeInNumeric("{0}.SubSb", xSrcSubSbIDs), Condition.MakeInNumeric("{0}.Account", xSrcAccountIDs),
                                            Condition.MakeInNumeric("{0}.Place", xSrcPlaceIDs), Condition.MakeInNumeric("{0}.Center", xSrcCenterIDs),
                                            Condition.MakeInNumeric("{0}.Project", xSrcProjectIDs));
            subSbCnd = Condition.Merge(subSbCnd, Condition.Make("{0}.ItemDate", xFromDate, xToDate), true);

            DBSession? dbs = null;
            ViewModel result = null;
            try
            {
                CJournal journal = CBookMgr.Instance().GetNewJournal(null, EDocKind.General, null);
                journal.DocDate = xJournalDate;
                journal.DocNo = xJournalDocNo;

                // Each destination is looked up by ID; the checks below treat a null result as
                // "not given".
                CAccount destAccount = await CPersistable.GetAsync<CAccount>(xDestAccountID);
                CCenter destCenter = await CPersistable.GetAsync<CCenter>(xDestCenterID);
                CPlace destPlace = await CPersistable.GetAsync<CPlace>(xDestPlaceID);
                CProject destProject = await CPersistable.GetAsync<CProject>(xDestProjectID);
                CSubSb destSubSb = await CPersistable.GetAsync<CSubSb>(xDestSubSbID);

                // A destination center, project or place must be a leaf when given; the account
                // and SubSb are not checked here.
                if (destCenter != null && !destCenter.IsLeaf)
                    throw new CException(ResourceMgr.Instance().GetString("مركزهزينه") + " " + ResourceMgr.Instance().GetString("مقصد نامشخص است"));
                if (destProject != null && !destProject.IsLeaf)
                    throw new CException(ResourceMgr.Instance().GetString("پروژه") + " " + ResourceMgr.Instance().GetString("مقصد نامشخص است"));
                if (destPlace != null && !destPlace.IsLeaf)
                    throw new CException(ResourceMgr.Instance().GetString("محل") + " " + ResourceMgr.Instance().GetString("مقصد نامشخص است"));

                // CBookMgr adds the closing rows to the journal by reference, using the merged
                // source condition.
                CBookMgr.Instance().EndingAccounts(ref journal, subSbCnd, destAccount,
                                                   destSubSb, destPlace, destCenter, destProject);

                // No rows means the selected balances were zero, which is reported as an error
                // before any session is opened.
                if (journal?.Items?.Count == 0)
                    throw new Exception(Resource.CalrenorExtensionMethods.Translate("مانده حسابهاي انتخاب شده صفر است"));

                dbs = new DBSession(false, true);
                // Same validate, save, commit and log sequence as the other period-end operations.
                int err = journal.Validate(false, dbs);
                if (err == 0)
                {
                    journal.Save(dbs);
                    await dbs.CommitAsync();

                    Log.AddLog("BOOK", CBookMgr.Instance().JournalTitle, journal.DocDate, journal.DocNo,
                                Resource.CalrenorExtensionMethods.Translate("تا تاريخ ") + journal.DocDate, Resource.CalrenorExtensionMethods.Translate("بستن حسابها"), journal.ID);
                    string xResult = Resource.CalrenorExtensionMethods.Translate("نتيجه عمليات در {0} ثبت شد", journal.DocDescription);
                    // ID is 0 when no rows were produced.
                    result = new ViewModel {
                        { "result", xResult },
                        { "ID", journal?.Items?.Count > 0? journal?.ID:0 }
                    };
                }
                else
                    throw new Exception(CJournal.GetErrorMessage((EJournalError)err));
            }
            catch (Exception ex)
            {
                // Rolls back only if the session was opened, then rethrows only the message.
                if (dbs is not null)
                    await dbs?.RollbackAsync();
                throw new Exception(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// متوازن کردن حساب   
        /// تاريخ و شماره سند
        /// تاريخ مانده
        /// حساب هاي مشمول (0 = همه)
        /// تفضيل هاي مشمول (0 = همه)
        /// در حساب
        /// تفضيل
        /// </summary>
        /// <returns></returns>
        public async Task<ViewModel> AdjustAccounts(string xJournalDate, string xRemainDate,
                                                    int xAccount1ID, int xAccount2ID, int[] xSrcSubSbIDs)
        {
            // Produces a journal whose rows CBookMgr fills by reference, offsetting balances
            // between two accounts, optionally limited to the given SubSbs, using balances at
            // xRemainDate.
            DBSession? dbs = null;
            ViewModel result = null;
            try
            {
                // Only a SubSb filter is built; there is no date or account condition here.
                string subSbCnd = Condition.Merge(Condition.MakeInNumeric("{0}.SubSb", xSrcSubSbIDs));

                // Unlike the other period-end operations, the date goes to GetNewJournal and no
                // document number is set.
                CJournal journal = CBookMgr.Instance().GetNewJournal(xJournalDate, EDocKind.General, null);

                CAccount acc1 = await CPersistable.GetAsync<CAccount>(xAccount1ID);
                CAccount acc2 = await CPersistable.GetAsync<CAccount>(xAccount2ID);

                CBookMgr.Instance().AdjustAccounts(ref journal, acc1, acc2, subSbCnd, xRemainDate);
                // No rows means that, for the given accounts, CBookMgr produced nothing to offset,
                // which is reported as an error.
                if (journal.Items.Count == 0)
                {
                    throw new Exception(Resource.CalrenorExtensionMethods.Translate("مانده در يكي حسابهاي انتخاب شده صفر و يا ماهيت مانده در دو حساب يكسان است!"));
                }
                dbs = new DBSession(false, true);
                // Same validate, save, commit and log sequence as ClosingAccounts.
                int err = journal.Validate(false, dbs);
                if (err == 0)
                {
                    journal.Save(dbs);
                    await dbs.CommitAsync();

                    Log.AddLog("BOOK", CBookMgr.Instance().JournalTitle, journal.DocDate, journal.DocNo,
                                Resource.CalrenorExtensionMethods.Translate("تا تاريخ ") + journal.DocDate, Resource.CalrenorExtensionMethods.Translate("تهاتر حسابها"), journal.ID);
                    string xResult = Resource.CalrenorExtensionMethods.Translate("نتيجه عمليات در {0} ثبت شد", journal.DocDescription);
                    result = new ViewModel {
                        { "result", xResult },
                        { "ID", journal?.Items?.Count > 0? journal?.ID:0 }
                    };
                }
                else
                    throw new Exception(CJournal.GetErrorMessage((EJournalError)err));
            }
            catch (Exception ex)
            {
                // Rolls back only when the session was opened, then rethrows only the message.
                if (dbs is not null)
                    await dbs?.RollbackAsync();
                throw new Exception(ex.Message);
            }
            return result;
        }


        public async Task<CJournal> CreateOpenClosingJournal(bool xWithSeperatePlace, int xDefaultPlaceID,
                                                        bool xWithSeperateCenter, int xDefaultCenterID,
                                                        bool xWithSeperateProject, int xDefaultProjectID, int xDocKind = 0)
        {
            // For each of place, center and project that the kernel uses, the caller must either
            // keep them separate or supply a default ID.
            if (CKernelMgr.Instance().UsePlace && !xWithSeperatePlace && xDefaultPlaceID == 0)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("محل پيش فرض انتخاب نشده است"));
            if (CKernelMgr.Instance().UseCenter && !xWithSeperateCenter && xDefaultCenterID == 0)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("مركزهزينه پيش فرض انتخاب نشده است"));
            if (CKernelMgr.Instance().UseProject && !xWithSeperateProject && xDefaultProjectID == 0)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("پروژه پيش فرض انتخاب نشده است"));
            // Both the current financial year and the year after it must be defined before
            // anything is built.
            CFYear curYear = CKernelMgr.Instance().CurrentYear;
            if (curYear == null)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("سال مالي جاري نامشخص است"));
            CFYear nextYear = CKernelMgr.Instance().GetNextYear(curYear);
            if (nextYear == null)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("سال مالي جديد براي ثبت افتتاحيه (سال مالي بعد از تاريخ {0} ) تعريف نشده است!", curYear.EndDate));
            // When the user works with the General doc kind only, a second closing journal for
            // this year or opening journal for next year is refused.
            if (AccessMgr.Instance().UsedDocKind == (int)EDocKind.General)
            {
                if ((await CJournal.GetJournalsListAsync(curYear.StartDate, curYear.EndDate, EJournalType.Closing)).Count > 0)
                    throw new CException(Resource.CalrenorExtensionMethods.Translate("سند اختتاميه سال جاري قبلا ايجاد شده است"));
                if ((await CJournal.GetJournalsListAsync(nextYear.StartDate, nextYear.EndDate, EJournalType.Opening)).Count > 0)
                    throw new CException(Resource.CalrenorExtensionMethods.Translate("سند افتتاحيه سال بعد قبلا ايجاد شده است"));
            }
            // The default condition selects only doc kind 1. It is replaced when places are used
            // or doc kinds are visible: a positive xDocKind becomes a bit-mask test, otherwise the
            // access manager's condition applies.
            string docKindCnd = "{0} in (1)";
            if (CKernelMgr.Instance().UsePlace || AccessMgr.Instance().DocKindVisible)
                docKindCnd = xDocKind > 0 ? Condition.MakeBitMask<EDocKind>("{0}", xDocKind) : AccessMgr.Instance().GetDocKindCondition("{0}");
            CPlace? defaultPlace = null;
            // Defaults are looked up only for positive IDs and stay null otherwise.
            if (xDefaultPlaceID > 0)
                defaultPlace = await CPersistable.GetAsync<CPlace>(xDefaultPlaceID);
            CCenter? defaultCenter = null;
            if (xDefaultCenterID > 0)
                defaultCenter = await CPersistable.GetAsync<CCenter>(xDefaultCenterID);
            CProject? defaultProject = null;
            if (xDefaultProjectID > 0)
                defaultProject = await CPersistable.GetAsync<CProject>(xDefaultProjectID);
            CJournal closingJournal = CBookMgr.Instance().CreateOpenClosingJournal(curYear, docKindCnd,
                                                    xWithSeperatePlace, defaultPlace,
                                                    xWithSeperateCenter, defaultCenter,
                                                    xWithSeperateProject, defaultProject,
                                                    xDocKind == (int)EDocKind.Opening, //   چنانچه سند نوع افتتاحي باشد اسناد سال بعد را تغيير بده
                                                    nextYear);
            // The journal is returned exactly as CBookMgr built it; this method neither validates
            // nor saves it.
            return closingJournal;
        }

        #endregion

        #region تنظیمات مربوط به اسناد

        /// <summary>
        /// Updates the approve date, the lock date and per-account lock dates in that order, and
        /// returns a localized summary of the date changes. Every failure is rethrown as a plain
        /// Exception carrying only the message.
        /// </summary>
        public string ApproveGenDocs(string xPreLockDate = null, string xNextLockDate = null,
                                            string xPreApproveDate = null, string xNextApproveDate = null, List<AccountLockDate> xAccountLockDate = null)
        {
            try
            {
                string result = "";
                // Both dates go through CorrectDate before comparison, so the checks below see the
                // normalized form.
                string nextApproveDate = CalrenorDateTime.CorrectDate(xNextApproveDate);
                string nextLockDate = CalrenorDateTime.CorrectDate(xNextLockDate);

                int sameAccountIdx = 0;
                // Pairwise check over the lock list. Example: account IDs 5, 7, 5 give the pair at
                // indexes 0 and 2, so the whole call fails before any date changes.
                if ((from i in xAccountLockDate.Select((i, iidx) => new { i, iidx })
                     where (from j in xAccountLockDate.Select((j, jidx) => new { j, jidx })
                            where (i.iidx != (sameAccountIdx = j.jidx)) && (i.i.AccountID == j.j.AccountID)
                            select j).Any()
                     select i).Any())
                {
                    throw new Exception("حساب معين در ليست تكراري است");
                }

                // Approval runs only for a valid date that differs from the kernel's current
                // approve date.
                if (CalrenorDateTime.ValidDate(nextApproveDate) && nextApproveDate != CKernelMgr.Instance().ApproveDate)
                {
                    CKernelMgr.Instance().ApproveDocs(nextApproveDate);
                    result = Resource.CalrenorExtensionMethods.Translate("كليه رويدادها تا تاريخ ") + nextApproveDate + Resource.CalrenorExtensionMethods.Translate(" قطعي شدند");
                }

                // The lock is applied whenever the date differs, even when it is invalid or empty;
                // in that case the appended message reports that the lock was removed rather than
                // set.
                if (nextLockDate != CKernelMgr.Instance().LockDate)
                {
                    CKernelMgr.Instance().LockDocs(nextLockDate);
                    if (CalrenorDateTime.ValidDate(nextLockDate))
                        result += Environment.NewLine + Resource.CalrenorExtensionMethods.Translate("كليه رويدادها تا تاريخ ") + nextLockDate + Resource.CalrenorExtensionMethods.Translate(" قفل شدند");
                    else
                        result += Environment.NewLine + Resource.CalrenorExtensionMethods.Translate("قفل رويدادهاي دوره برداشته شد");
                }
                // Entries with an empty date are dropped before saving, so only dated account
                // locks are passed to AccountLockDate.Save.
                List<AccountLockDate> xAccountLocks = xAccountLockDate.Where(i => !(CalrenorOther.Empty(i.Date))).ToList();
                AccountLockDate.Save(xAccountLocks);
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public List<AccountLockDate> GetAccountLockDates()
        {
            // Returns the stored list as AccountLockDate provides it.
            return AccountLockDate.GetList();
        }

        #endregion

        #region دفاتر الکترونیکی

        /// <summary>
        /// Same pattern as GetJournalList, with the electronic business book side view.
        /// </summary>
        public IFormFieldContainer GetElectronicBusinessBooks(ViewModel xFiltersValue = null)
        {
            IFormFieldContainer fields = new FormFieldCollection()
                        .AddElectronicBusinessBookSideView()
                        .Reset();
            fields.BuildControls();
            if (xFiltersValue != null)
                fields.SetValues(xFiltersValue);
            return fields;
        }

        #endregion


        #region خروجی داده های حسابداری

        /// <summary>
        /// Same pattern as GetJournalList, with the Excel export side view.
        /// </summary>
        public IFormFieldContainer GetExportDataList(ViewModel xFiltersValue = null)
        {
            IFormFieldContainer fields = new FormFieldCollection()
                        .AddExportDataToExcelSideView()
                        .Reset();
            fields.BuildControls();
            if (xFiltersValue != null)
                fields.SetValues(xFiltersValue);
            return fields;
        }

        public async Task<List<ExcelFileData>> PrepareExcelFilesToConvert(bool xHasInvoice, bool xHasApx,
                bool xHasCustomer, bool xHasSubSb, bool xHasGeneralItem,
                IDictionary<string, IDictionary<string, object>> xExportableData,
                string JournalDocType, IList xDocType, string xDocDate)
        {
            // Preparation runs on the thread pool. The first argument is passed as an empty
            // string, and the other flags and data are forwarded in the order PrepareExcelFiles
            // expects.
            var files = await Task.Run(() => ExcelFileData.PrepareExcelFiles("",
                                                            xExportableData,
                                                            xHasInvoice,
                                                            xHasApx,
                                                            xHasCustomer,
                                                            xHasSubSb,
                                                            xHasGeneralItem,
                                                            JournalDocType, xDocType, xDocDate));

            return files;
        }

        #endregion



        #region ورود اطلاعات از اکسل

        public async Task<object> SaveJournalFromExcel(List<ViewModel> xModels, bool xHasDocNoComments,
                                                    string Accounts, string SubSbs, string Places, string Centers, string Projects, List<ViewModel> xColumns)
        {
            // Maps Excel rows to journal rows by a column map, fills default references from the
            // given code strings, and saves through JournalExcelHandler. The result reports the
            // number of saved journals and the doc types that succeeded.
            return await CalrenorOther.RunAsync(() =>
            {
                // Each column map entry holds a field key as its first value and a 1-based column
                // number as its second. Example: an entry with values "IndexDebit" and "3" returns
                // "3"; an unmapped key returns null.
                static string findColName(List<ViewModel> xColumns, string key) => xColumns.FirstOrDefault(x => x.Values.FirstOrDefault()?.ToString() == key)?.Values.Skip(1).FirstOrDefault()?.ToString();
                // An unmapped field yields null. Otherwise the column number picks the row's key
                // at that position minus one, so number 3 reads the third key of the row.
                static string getValue(ViewModel vm, string? colName)
                {
                    return CalrenorOther.Empty(colName) ? null : vm[vm.Keys.ElementAt(int.Parse(colName) - 1)]?.ToString();
                }

                // The first run of digits in each string is used as the tree code. Example: "1101
                // - Cash" gives code 1101, while a string without digits gives no match and a null
                // default.
                CAccount? account = int.TryParse(System.Text.RegularExpressions.Regex.Match(Accounts, @"\d+").Value, out int aid)
                                    ? CTree<CAccount>.GetByCode(aid) : null;
                CSubSb subSb = int.TryParse(System.Text.RegularExpressions.Regex.Match(SubSbs, @"\d+").Value, out int sid)
                                ? CTree<CSubSb>.GetByCode(sid) : null;
                CPlace place = int.TryParse(System.Text.RegularExpressions.Regex.Match(Places, @"\d+").Value, out int pid)
                                ? CTree<CPlace>.GetByCode(pid) : null;
                CCenter center = int.TryParse(System.Text.RegularExpressions.Regex.Match(Centers, @"\d+").Value, out int cid)
                                ? CTree<CCenter>.GetByCode(cid) : null;
                CProject project = int.TryParse(System.Text.RegularExpressions.Regex.Match(Projects, @"\d+").Value, out int proid)
                                    ? CTree<CProject>.GetByCode(proid) : null;

                // Column names are resolved once here and reused for every row.
                string colNameDocDate = findColName(xColumns, "IndexDocDate");
                string colNameDocNo = findColName(xColumns, "IndexDocNo");
                string colNameCredit = findColName(xColumns, "IndexCredit");
                string colNameDebit = findColName(xColumns, "IndexDebit");
                string colNameItemDesc = findColName(xColumns, "IndexItemDsc");
                string colNameComment = findColName(xColumns, "IndexComment");

                // The key "IndexAccounCode" is spelled exactly as the column map uses it, so
                // lookups depend on that exact text.
                string colNameAccountCode = findColName(xColumns, "IndexAccounCode");
                string colNameSubSbCode = findColName(xColumns, "IndexSubSbCode");
                string colNamePlaceCode = findColName(xColumns, "IndexPlaceCode");
                string colNameCenterCode = findColName(xColumns, "IndexCenterCode");
                string colNameProjectCode = findColName(xColumns, "IndexProjectCode");

                // Codes and amounts are converted with CalrenorOther.Val64, and the amounts are
                // then cast to double; text fields stay null when their column is unmapped.
                List<JournalExcelITemDto> journalItems = xModels.Select(vm => new JournalExcelITemDto
                {
                    DocDate = getValue(vm, colNameDocDate),
                    DocNo = getValue(vm, colNameDocNo),
                    AccountCode = CalrenorOther.Val64(getValue(vm, colNameAccountCode)),
                    SubSbCode = CalrenorOther.Val64(getValue(vm, colNameSubSbCode)),
                    PlaceCode = CalrenorOther.Val64(getValue(vm, colNamePlaceCode)),
                    CenterCode = CalrenorOther.Val64(getValue(vm, colNameCenterCode)),
                    ProjectCode = CalrenorOther.Val64(getValue(vm, colNameProjectCode)),
                    Debit = (double)CalrenorOther.Val64(getValue(vm, colNameDebit)),
                    Credit = (double)CalrenorOther.Val64(getValue(vm, colNameCredit)),
                    ItemDescription = getValue(vm, colNameItemDesc),
                    Comment = getValue(vm, colNameComment),
                }).ToList();

                // The rows are prepared before saving, and SaveJournals receives the same list
                // afterwards.
                JournalExcelHandler.PrepareItems(journalItems);

                List<string> successLogJournalDocTypes = new();
                // The default references parsed above are handed to SaveJournals along with the
                // rows; it reports the doc types it logged as successful through the out list.
                var resultList = JournalExcelHandler.SaveJournals(xHasDocNoComments, journalItems, account, subSb, place, center, project, out successLogJournalDocTypes);

                // total is 0 when SaveJournals returns null.
                return new { total = resultList?.Count ?? 0, types = successLogJournalDocTypes };
            });
        }

        #endregion
    }
}
