/*
 * Maps client payloads onto sale documents and persists them. It turns view models and JSON into
 * sale-document appendices and receive/pay items, and records every non-zero incoming ID in a
 * caller-supplied list. It also saves sale documents inside one DBSession per call, where a status
 * toggle can run before the commit and a new document whose number is already taken gets one
 * retry. Further methods void documents, compute a customer's remaining credit, and load, convert,
 * save and delete appendix references. The last method finds the agent on a customer's most recent
 * document of a given type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.WebData.RestApiResult;
using Solvorio.Market;
using Solvorio.Treasury;
using Solvorio.Good;
using System.Text.Json;

namespace Solvorio.WebData.Repositories
{
    public partial class SaleRepository : ISaleRepository
    {
        #region Sale Doc Repos

        #region Convert ViewModel to sale doc 

        /// <summary>
        /// Finds or creates the appendix that one row of the client grid describes, then copies the
        /// row's amount onto it. A row whose existing appendix is found is reused; otherwise a new
        /// appendix is built from the row's ApxRef.
        /// </summary>
        public CAbstractSaleDocApx ConvertViewModelToSaleDocApx(ViewModel xModel, CAbstractSaleDoc xSaleDoc, List<int> xEditedIds)
        {
            // The ID is formatted to text and then parsed, so it must be present and numeric; a
            // missing value formats as an empty string and Convert.ToInt32 throws.
            int tID = Convert.ToInt32($"{xModel["ID"]}");
            if (tID != 0) xEditedIds.Add(tID);
            // A new document, or a row with ID 0, has nothing stored to match, so the row always
            // becomes a new appendix.
            var tItem = xSaleDoc.IsNew || tID == 0 ? null : xSaleDoc.Apxes.FirstOrDefault(w => w.ID == tID);
            var tApx = tItem;
            if (tApx == null)
            {
                ViewModel tApxRefViewModel;
                // The reference is only used when it arrived as a System.Text.Json element; any
                // other value type skips the creation branch.
                if (xModel["ApxRef"] is JsonElement &&
                    (tApxRefViewModel = JsonSerializer.Deserialize<ViewModel>((JsonElement)xModel["ApxRef"])) != null)
                {
                    CApxRef tApxRef = CApxRef.Get<CApxRef>(Convert.ToInt32($"{tApxRefViewModel["ID"]}"));
                    xSaleDoc.AddApx(tApxRef);
                    // Takes the last entry of Apxes as the appendix that AddApx has just attached.
                    tApx = xSaleDoc?.Apxes?.LastOrDefault();
                }
            }

            // A null amount becomes 0 before parsing. This parse uses the current culture, unlike
            // the receive/pay amount below, which uses the invariant culture.
            tApx.Amount = Convert.ToDouble($"{xModel["Amount"] ?? 0}");

            return tApx;
        }

        /// <summary>
        /// Builds or updates one receive/pay item of the sale document's generic document from a
        /// JSON object, then fills in the fields of its concrete kind: received cheque, spent
        /// cheque, note, paid cheque or bank note. ID, IsRcv, HasMultiCurrency, Amount, Comments
        /// and DocNo are read with GetProperty, so each of them must be present or a
        /// KeyNotFoundException is thrown.
        /// </summary>
        public CRcvPayDoc ConvertJsonToDocItem(JsonElement i, CAbstractSaleDoc xSaleDoc, List<int> xEditedDocIds)
        {
            JsonElement tExistObj = i.GetProperty("ID");
            int tExistID = Convert.ToInt32(tExistObj.ToString());

            var tID = 0;
            CRcvPayMethod tMethod = null;
            // Method is optional. Without it tMethod stays null, and the factory receives null for
            // a new item.
            if (i.TryGetProperty("Method", out JsonElement tMethoObj))
            {
                tExistObj = tMethoObj.GetProperty("ID");
                tID = Convert.ToInt32(tExistObj.ToString());
                tMethod = CRcvPayMethod.Get<CRcvPayMethod>(tID);
            }

            // Records the ID so the caller knows this stored item was sent back by the client.
            if (tExistID != 0) xEditedDocIds.Add(tExistID);

            var tIsRcv = Convert.ToBoolean($"{i.GetProperty("IsRcv")}");

            // Stored items are matched by ID inside GenericDoc.DocItems. Anything else is created
            // by the kernel factory from the sale document and the chosen method.
            var tDocItem = xSaleDoc.IsNew || tExistID == 0 ? null : xSaleDoc.GenericDoc.DocItems.Where(w => w.ID == tExistID).FirstOrDefault();
            var tRcvPayDoc = tDocItem ?? CKernelMgr.Instance().RcvPayDocFactory(xSaleDoc, tMethod);
            tRcvPayDoc.HasMultiCurrency = Convert.ToBoolean($"{i.GetProperty("HasMultiCurrency")}");
            // CurrentCurrency is read, and therefore required, only while the kernel has
            // multi-currency turned on.
            if (CKernelMgr.Instance().UseMultiCurrency) tRcvPayDoc.CurrentCurrency = (ECurrency)Convert.ToInt32(i.GetProperty("CurrentCurrency").ToString());
            // Parsed with the invariant culture, so "1500.75" gives 1500.75 whatever the server
            // locale is.
            tRcvPayDoc.Amount = Convert.ToDouble(i.GetProperty("Amount").ToString(), System.Globalization.CultureInfo.InvariantCulture);
            tRcvPayDoc.Comments = i.GetProperty("Comments").ToString();
            tRcvPayDoc.DocNo = i.GetProperty("DocNo").ToString();

            // SubSb and Place use TryParse and reuse tID. An ID that does not parse, such as a
            // JSON null whose text is empty, sets tID to 0, and 0 is then stored.
            if (i.TryGetProperty("SubSb", out JsonElement tSubSb))
            {
                tExistObj = tSubSb.GetProperty("ID");
                int.TryParse(tExistObj.ToString(), out tID);
                tRcvPayDoc.SubSbID = tID;
            }
            if (i.TryGetProperty("Place", out JsonElement tPlace))
            {
                tExistObj = tPlace.GetProperty("ID");
                int.TryParse(tExistObj.ToString(), out tID);
                tRcvPayDoc.PlaceID = tID;
            }

            #region Chq

            // Bank details apply to a received cheque only when the item is a CChq and the method
            // is a receiving cheque method. This check stands on its own and does not belong to
            // the chain that follows.
            var tDueableChqDoc = tRcvPayDoc as CChq;
            if (tDueableChqDoc != null && tMethod.IsRcv && tMethod.MethodType == ERcvPayMethodType.Chq)
            {
                if (i.TryGetProperty("Bank", out JsonElement tBank))
                {
                    tDueableChqDoc.Bank = tBank.ToString();
                }
                if (i.TryGetProperty("Branch", out JsonElement tBranch))
                {
                    tDueableChqDoc.Branch = tBranch.ToString();
                }
                if (i.TryGetProperty("BranchCode", out JsonElement tBranchCode))
                {
                    tDueableChqDoc.BranchCode = tBranchCode.ToString();
                }
                if (i.TryGetProperty("AccountNo", out JsonElement tAccountNo))
                {
                    tDueableChqDoc.AccountNo = tAccountNo.ToString();
                }
                if (i.TryGetProperty("DueDate", out JsonElement tDueDate))
                {
                    tDueableChqDoc.DueDate = tDueDate.ToString();
                }
                if (i.TryGetProperty("Status", out JsonElement tCHStatus))
                {
                    tDueableChqDoc.Status = (ERcvPayDocDueableStatus)Convert.ToInt32(tCHStatus.ToString());
                }
            }
            #endregion

            #region SpentChq
            // For a spent cheque every detail is written to the received cheque it is linked to
            // (RcvChq), not to the spent item itself. Only when the item is not a spent cheque
            // does the code go on to the note, paid-cheque and bank-note branches.
            var tIsSpentChq = tRcvPayDoc as CSpentChq;
            if (tIsSpentChq != null)
            {
                if (i.TryGetProperty("Bank", out JsonElement tBank))
                {
                    tIsSpentChq.RcvChq.Bank = tBank.ToString();
                }
                if (i.TryGetProperty("Branch", out JsonElement tBranch))
                {
                    tIsSpentChq.RcvChq.Branch = tBranch.ToString();
                }
                if (i.TryGetProperty("BranchCode", out JsonElement tBranchCode))
                {
                    tIsSpentChq.RcvChq.BranchCode = tBranchCode.ToString();
                }
                if (i.TryGetProperty("AccountNo", out JsonElement tAccountNo))
                {
                    tIsSpentChq.RcvChq.AccountNo = tAccountNo.ToString();
                }
                if (i.TryGetProperty("DueDate", out JsonElement tDueDate))
                {
                    tIsSpentChq.RcvChq.DueDate = (tDueDate).ToString();
                }
                if (i.TryGetProperty("Status", out JsonElement tCHStatus))
                {
                    tIsSpentChq.RcvChq.Status = (ERcvPayDocDueableStatus)Convert.ToInt32(tCHStatus.ToString());
                }
                if (i.TryGetProperty("RcvChq", out JsonElement tRcvChq))
                {
                    // The sub-ledger comes from the nested RcvChq.SubSb.ID path. It is parsed with
                    // Convert.ToInt32, so a value that is not numeric throws here, unlike the
                    // top-level SubSb.
                    tExistObj = tRcvChq.GetProperty("SubSb");
                    tExistObj = tExistObj.GetProperty("ID");
                    tIsSpentChq.RcvChq.SubSbID = Convert.ToInt32(tExistObj.ToString());
                }

            }
            #endregion
            #region Note
            else
            {
                var tDueableDoc = tRcvPayDoc as CRcvPayDocDueable;
                // Notes need a receiving method flagged IsNote. Their status comes from BondStatus
                // rather than Status, and they also take DocDate and Usage.
                if (tDueableDoc != null && tMethod.IsRcv && tMethod.IsNote)
                {
                    if (i.TryGetProperty("Bank", out JsonElement tBank))
                    {
                        tDueableDoc.Bank = tBank.ToString();
                    }
                    if (i.TryGetProperty("Branch", out JsonElement tBranch))
                    {
                        tDueableDoc.Branch = tBranch.ToString();
                    }
                    if (i.TryGetProperty("DueDate", out JsonElement tDueDate))
                    {
                        tDueableDoc.DueDate = tDueDate.ToString();
                    }
                    if (i.TryGetProperty("DocDate", out JsonElement tDocDate))
                    {
                        tDueableDoc.DocDate = tDocDate.ToString();
                    }
                    if (i.TryGetProperty("BondStatus", out JsonElement tBondStatus))
                    {
                        tDueableDoc.Status = (ERcvPayDocDueableStatus)Convert.ToInt32(tBondStatus.ToString());
                    }
                    if (i.TryGetProperty("Usage", out JsonElement tUsage))
                    {
                        tExistObj = tUsage.GetProperty("ID");
                        tDueableDoc.UsageID = Convert.ToInt32(tExistObj.ToString());
                    }
                    if (i.TryGetProperty("SubSb2", out JsonElement tSubSb2))
                    {
                        tExistObj = tSubSb2.GetProperty("ID");
                        int tID2 = Convert.ToInt32(tExistObj.ToString());
                        // SubSb2 is stored as a loaded entity obtained through CSubSb.Get, not as
                        // a bare ID.
                        tDueableDoc.SubSb2 = CSubSb.Get<CSubSb>(tID2);
                    }
                }
                #endregion

                #region Pay Chq
                else
                {
                    // Paid cheques take the receiver, the cheque deck ID and the cheque fields.
                    var tPayChq = tRcvPayDoc as CPayChq;
                    if (tPayChq != null)
                    {

                        if (i.TryGetProperty("DueDate", out JsonElement tDueDate))
                        {
                            tPayChq.DueDate = tDueDate.ToString();
                        }
                        if (i.TryGetProperty("DocNo", out JsonElement tDocNo))
                        {
                            tPayChq.DocNo = tDocNo.ToString();
                        }
                        if (i.TryGetProperty("Reciever", out JsonElement tReciever))
                        {
                            tPayChq.Reciever = tReciever.ToString();
                        }
                        if (i.TryGetProperty("Bank", out JsonElement tBank))
                        {
                            tPayChq.Bank = tBank.ToString();
                        }
                        if (i.TryGetProperty("Branch", out JsonElement tBranch))
                        {
                            tPayChq.Branch = tBranch.ToString();
                        }
                        if (i.TryGetProperty("AccountNo", out JsonElement tAccountNo))
                        {
                            tPayChq.AccountNo = tAccountNo.ToString();
                        }
                        if (i.TryGetProperty("ChqDeck", out JsonElement tChqDeck))
                        {
                            tExistObj = tChqDeck.GetProperty("ID");
                            tPayChq.ChqDeckID = Convert.ToInt32(tExistObj.ToString());
                        }
                        var moveChq = tRcvPayDoc as CPayChq;
                        if (moveChq != null)
                        {
                            // For a paid cheque Status is read with GetProperty, so it is required
                            // here. The receiving branches read it only when present.
                            tExistObj = i.GetProperty("Status");
                            moveChq.Status = (ERcvPayDocDueableStatus)Convert.ToInt32(tExistObj.ToString());
                        }
                    }
                    #endregion
                    #region CBankNote
                    else
                    {
                        var moveNote = tRcvPayDoc as CBankNote;
                        if (moveNote != null)
                        {
                            // A bank note likewise requires Status in the payload.
                            tExistObj = i.GetProperty("Status");
                            moveNote.Status = (ERcvPayDocDueableStatus)Convert.ToInt32(tExistObj.ToString());
                        }
                    }
                    #endregion
                }
            }

            // The item is validated before it is attached. Only new items are appended, because
            // stored ones already sit in DocItems, and the append is skipped when GenericDoc is
            // null.
            tRcvPayDoc.Validate();
            if (tRcvPayDoc.IsNew) xSaleDoc.GenericDoc?.DocItems.Add(tRcvPayDoc);
            return tRcvPayDoc;
        }


        /// <summary>
        /// Flips a sale document between Draft and Confirm within the given NHibernate session.
        /// </summary>
        public CAbstractSaleDoc ChangeStatusSaleDoc(CAbstractSaleDoc xSaleDoc, NHibernate.ISession xDbs)
        {
            // At or below Confirm, Draft targets Confirm and any other status targets Draft. Above
            // Confirm the target equals the current status, so the confirm path below runs again.
            EDocStatus tTargetedDocStatus = xSaleDoc.DocStatus <= EDocStatus.Confirm ? (xSaleDoc.DocStatus == EDocStatus.Draft ? EDocStatus.Confirm : EDocStatus.Draft) : xSaleDoc.DocStatus;
            // The status-change hook runs first and is given both the current and the target
            // status.
            xSaleDoc.OnChangeStatus(xDbs, xSaleDoc.DocStatus, tTargetedDocStatus, false);

            if (xSaleDoc.DocStatus == EDocStatus.Draft)
            {
                // Every line item is validated against the session before a draft is raised to
                // Confirm.
                foreach (var tSaleDocItem in xSaleDoc.Items) tSaleDocItem.Validate(xDbs);
            }

            if (tTargetedDocStatus == EDocStatus.Draft) xSaleDoc.DownToDraft(xDbs);
            else
            {
                // A voided document cannot be confirmed, so this throws a translated message that
                // names the document type.
                if (xSaleDoc.IsIdle) throw new Exception("اين {0} باطل شده و نميتوان آن را تأييد كرد!".Translate(xSaleDoc.DocTypeTitle));
                xSaleDoc.UpToConfirm(xDbs);
            }

            return xSaleDoc;
        }

        /// <summary>
        /// Saves a sale document in one session and commits once. The session is closed in the
        /// finally block on every path.
        /// </summary>
        public Task<CalrenorOkResult> SaveSaleDoc(CAbstractSaleDoc xSaleDoc, bool xIgnoreWarning = false, bool xIsChangeState = false) => CalrenorOther.RunAsync(() =>
        {
            // This check runs before any session is opened, so nothing is held when saving is
            // refused during a warehouse adjustment.
            if (CMarketMgr.Instance().MarketInAdjust) throw new Exception("انبار در حال انبارگرداني است");
            var tDbs = new DBSession();
            try
            {
                // Validation runs only on the first attempt; the retry below saves again without
                // validating.
                xSaleDoc.Validate(tDbs);
                xSaleDoc.Save(tDbs);

                // The status change shares the session with the save, so both are committed
                // together or not at all.
                if (xIsChangeState) ChangeStatusSaleDoc(xSaleDoc, tDbs.Session);
                tDbs.Commit();
                return new CalrenorOkResult { Data = xSaleDoc };
            }
            catch (Exception e)
            {
                // A retry happens only for a new document whose number already exists. Every other
                // failure is rethrown as a plain Exception that keeps the message but not the
                // original type.
                if (xSaleDoc.IsNew)
                    if (e is DocNoExistException)
                    {
                        // Assigns a freshly generated number before the single retry.
                        xSaleDoc.DocNo = xSaleDoc.GetNewDocNo();
                        try
                        {
                            xSaleDoc.Save(tDbs);
                            // As on the first attempt, the status changes before the commit.
                            if (xIsChangeState) ChangeStatusSaleDoc(xSaleDoc, tDbs.Session);
                            tDbs.Commit();
                            return new CalrenorOkResult { Data = xSaleDoc };
                        }
                        catch (Exception e_body)
                        {
                            // A failure during the retry is also reduced to its message. No
                            // further retry is made.
                            throw new Exception(e_body.Message);

                        }

                    }
                throw new Exception(e.Message);
            }
            finally { tDbs.Close(); }
        });

        /// <summary>
        /// Returns the current sale-item information for a good in the context of the given
        /// document type. An unknown good ID throws.
        /// </summary>
        public Task<ViewModel> GetGoodBriefInformation(int xGoodID, string xSaleDocType) => CalrenorOther.RunAsync(() =>
        {
            var tData = new ViewModel();

            var tGood = CPersistable.Get<IGood>(xGoodID);
            if (tGood == null) throw new Exception("كالا يافت نشد");

            var tInfo = CSaleDocItem.GetCurrentItemInfo(tGood, xSaleDocType);

            return tInfo;
        });

        /// <summary>
        /// Voids a sale document in two steps when ledger entries exist. The first call returns a
        /// warning message with null Data and leaves the document unchanged. Only a call with
        /// IgnoreWarning set goes on to SetIdle.
        /// </summary>
        public Task<CalrenorOkResult> SetIdleSaleDoc(CAbstractSaleDoc xSaleDoc, bool IgnoreWarning = false) => CalrenorOther.RunAsync(() =>
        {
            // A document that is already void returns an empty success result, so repeated calls
            // cause no harm.
            if (xSaleDoc.IsIdle) return new CalrenorOkResult();
            else if (xSaleDoc.GenLdItems.Count > 0 && !IgnoreWarning)
            {
                // The two warning sentences are joined, and each is formatted with the document's
                // description.
                string tMsg = " با ابطال كردن {0} سند حسابداري آن حذف مي شود و غير قابل برگشت مي باشد. آيا {0} باطل شود؟".Translate(xSaleDoc.DocDescription);
                tMsg += "   ابطال كردن {0} غير قابل برگشت مي باشد. آيا {0} باطل شود؟".Translate(xSaleDoc.DocDescription);
                return new CalrenorOkResult { Message = tMsg, Data = null };
            }
            else
            {
                try
                {
                    xSaleDoc?.SetIdle();
                }
                catch (Exception e)
                {
                    // Errors are rethrown with the message only.
                    throw new Exception(e.Message);
                }
                // On success the result carries the voided document and an empty message.
                return new CalrenorOkResult { Message = "", Data = xSaleDoc };
            }
        });

        /// <summary>
        /// Computes the remaining credit balance for a customer and agent pair on a document of the
        /// given type.
        /// </summary>
        public Task<double> GetDebitedCreditRemain(Type xSaleDocType, int xCustomerID, int xAgentID, int xSaleDocID, bool xAgentIsDebited = false) =>
            CalrenorOther.RunAsync(() =>
            {
                // ID 0 works on a fresh document of the type, which lets the balance be asked for
                // before anything is saved.
                var tSaleDoc = xSaleDocID == 0 ? CAbstractSaleDoc.NewSaleDoc(xSaleDocType) : CAbstractSaleDoc.GetSaleDocByID(xSaleDocType, xSaleDocID);
                // The customer, agent and debited flag are set only on this in-memory instance
                // before DebitedCreditRemain is called.
                tSaleDoc.CustomerID = xCustomerID;
                tSaleDoc.AgentID = xAgentID;
                tSaleDoc.AgentIsDebited = xAgentIsDebited;
                return tSaleDoc.DebitedCreditRemain(false);
            });

        #endregion

        #region ApxRef Repos

        #region  Apx
            
        /// <summary>
        /// The as cast gives null if the list returned is not an IList&lt;CApxRef&gt;.
        /// </summary>
        public Task<IList<CApxRef>> GetApxRefs() => CalrenorOther.RunAsync(() => CApxRef.GetApxRefs() as IList<CApxRef>);

        /// <summary>
        /// ID 0 yields a new, unsaved reference instead of a lookup.
        /// </summary>
        public Task<CApxRef> GetApxRef(int xID) => CalrenorOther.RunAsync(() => xID != 0 ? CApxRef.Get<CApxRef>(xID) : CApxRef.NewApxRef());

        #endregion

        #region Convert ViewModel to ApxRef  Reposes


        /// <summary>
        /// Flattens an appendix into nested view models: its own account and its ApxRef, and that
        /// reference's account, with null where a link is missing. The ID, Amount and ApxRef.ID
        /// keys are the ones ConvertViewModelToSaleDocApx reads back.
        /// </summary>
        public ViewModel ConvertApxToViewModel(CAbstractSaleDocApx xApx) => new()
        {
            { "ID", xApx.ID },
            { "IsActive", xApx.IsActive },
            { "Amount", xApx.Amount },
            {
                "Account",
                xApx.Account != null
                    ? new ViewModel
                    {
                        { "ID", xApx.Account.ID },
                        { "TTMSChapterType", xApx.Account?.TTMSChapterType },
                        { "Code", xApx.Account.Code.ToString() },
                        { "CodeName", xApx.Account.AccountCodeName },
                        { "IsLeaf", xApx.Account.IsLeaf },
                        { "HasSubSb", xApx.Account?.HasSubSb },
                        { "HasCenter", xApx.Account?.HasCenter },
                        { "HasProject", xApx.Account?.HasProject },
                        { "HasMultiCurrency", xApx.Account?.HasMultiCurrency },
                    }
                    : (ViewModel)null
            },
            {
                "ApxRef",
                xApx.ApxRef != null
                    ? new ViewModel
                    {
                        { "ID", xApx.ApxRef.ID },
                        { "IsActive", xApx.ApxRef.IsActive },
                        { "Invisible", xApx.ApxRef.Invisible },
                        { "IsNegative", xApx.ApxRef.IsNegative },
                        {
                            "Account",
                            xApx.ApxRef.Account != null
                                ? new ViewModel
                                {
                                    { "ID", xApx.ApxRef.Account.ID },
                                    { "TTMSChapterType", xApx.ApxRef.Account?.TTMSChapterType },
                                    { "Code", xApx.ApxRef.Account.Code.ToString() },
                                    { "CodeName", xApx.ApxRef.Account.AccountCodeName },
                                    { "IsLeaf", xApx.ApxRef.Account.IsLeaf },
                                    { "HasSubSb", xApx.ApxRef.Account?.HasSubSb },
                                    { "HasCenter", xApx.ApxRef.Account?.HasCenter },
                                    { "HasProject", xApx.ApxRef.Account?.HasProject },
                                    { "HasMultiCurrency", xApx.ApxRef.Account?.HasMultiCurrency },
                                }
                                : (ViewModel)null
                        },
                        { "Amount", xApx.ApxRef.Amount }, { "Percent", xApx.ApxRef.Percent },
                        { "Title", xApx.ApxRef.Title }, { "Type", xApx.ApxRef.Type },
                    }
                    : (ViewModel)null
            },
            { "IsNegative", xApx.IsNegative },
            { "Percent", xApx.Percent },
            { "Title", xApx.Title },
            { "Type", xApx.Type }
        };

        /// <summary>
        /// Shapes an appendix reference for the client and adds AccountName and TypeText. The
        /// account's IsLeaf is always sent as true here, and CodeName comes from Account.CodeName
        /// rather than AccountCodeName.
        /// </summary>
        public ViewModel ConvertApxRefToViewModel(CApxRef apxRef) => new()
        {
            { "ID", apxRef.ID }, { "IsIdle", apxRef.IsIdle }, { "Title", apxRef.Title }, { "Type", apxRef.Type },
            { "Amount", apxRef.Amount }, { "Percent", apxRef.Percent }, { "AccountName", apxRef.AccountName },
            {
                "Account", apxRef.Account != null
                    ? new ViewModel
                    {
                        { "ID", apxRef.Account.ID }, { "TTMSChapterType", apxRef.Account.TTMSChapterType },
                        { "Code", apxRef.Account.Code.ToString() }, { "CodeName", apxRef.Account.CodeName },
                        { "IsLeaf", true }, { "HasSubSb", apxRef.Account.HasSubSb },
                        { "HasCenter", apxRef.Account.HasCenter },
                        { "HasProject", apxRef.Account.HasProject },
                        { "HasMultiCurrency", apxRef.Account.HasMultiCurrency }
                    }
                    : null
            },
            { "IsNegative", apxRef.IsNegative }, { "Invisible", apxRef.Invisible }, { "TypeText", apxRef.TypeText }
        };

        /// <summary>
        /// Copies edited fields from the client onto an existing or new reference and returns the
        /// same instance.
        /// </summary>
        public CApxRef ConvertViewModelToApxRef(CApxRef xApxRef, ViewModel xModel)
        {
            // The title is normalised with CalrenorPersianCharNormalization before it is stored.
            xApxRef.Title = ($"{xModel["Title"]}").CalrenorPersianCharNormalization();
            xApxRef.Type = (EApxType)Convert.ToInt32($"{xModel["Type"]}");
            // A null boolean becomes false. Percent and Amount have no such fallback, so a missing
            // value formats as an empty string and the parse throws.
            xApxRef.IsNegative = Convert.ToBoolean($"{xModel["IsNegative"] ?? false}");
            xApxRef.Percent = Convert.ToDouble($"{xModel["Percent"]}");
            xApxRef.Amount = Convert.ToDouble($"{xModel["Amount"]}");
            xApxRef.Invisible = Convert.ToBoolean($"{xModel["Invisible"] ?? false}");
            xApxRef.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"] ?? false}");

            ViewModel tAccountViewModel;
            // The account is replaced only when it arrived as a JSON element. A missing account ID
            // is looked up as 0.
            if (xModel["Account"] is JsonElement && (tAccountViewModel = JsonSerializer.Deserialize<ViewModel>((JsonElement)xModel["Account"])) != null)
            {
                xApxRef.Account = CAccount.Get<CAccount>(Convert.ToInt32($"{tAccountViewModel["ID"] ?? 0}"));
            }

            return xApxRef;
        }

        #endregion

        /// <summary>
        /// A null reference passes straight through without being saved.
        /// </summary>
        public Task<CApxRef> SaveApxRef(CApxRef xApx) => CalrenorOther.RunAsync(() => { xApx?.Save(); return xApx; });

        /// <summary>
        /// Loads through GetApxRef and deletes. ID 0 therefore calls DeleteAsync on a new, unsaved
        /// reference, and the method returns true once the await completes.
        /// </summary>
        public async Task<bool> DeleteApxRef(int xID)
        {
            var tApxRef = await GetApxRef(xID);
            await tApxRef?.DeleteAsync();
            return true;
        }

        #endregion


        /// <summary>
        /// Returns the agent recorded on the customer's most recent document of the given type.
        /// Customer 0 returns null without running a query.
        /// </summary>
        public Task<IPerson> GetAgent(Type xSaleDocType, int xCustomerID) => CalrenorOther.RunAsync(() =>
        {
            if (xCustomerID == 0) return null;
            var tDbs = new DBSession();
            // The type name is written into the query text, and the rows are ordered by
            // GenericDoc.DocDate descending, so the first result belongs to the newest document.
            var tAgent = (IPerson)tDbs.GetFirstResult($"Select sd.Agent From {xSaleDocType} sd Where sd.Customer.ID={xCustomerID} Order By sd.GenericDoc.DocDate Desc");
            tDbs.Close();
            return tAgent;
        });

        #endregion
    }
}
