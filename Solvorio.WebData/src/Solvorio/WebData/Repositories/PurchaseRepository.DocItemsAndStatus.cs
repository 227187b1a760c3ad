/*
 * Maps JSON items from the web layer onto the receive/pay documents of a purchase document,
 * changes that document's status, saves or cancels it, and builds or loads purchase requests.
 * ConvertJsonToDocItem reuses an existing item when the document is saved and the JSON ID matches,
 * otherwise it makes a new one. It collects the sent IDs in a list supplied by the caller and adds
 * new items to the document's DocItems collection. SavePurchaseDoc uses one DBSession for
 * validation, the optional ChangeStatusPurchaseDoc toggle, saving and the commit. The request
 * methods return a new or loaded CPurchaseReq, and GetxPurchaseRequest closes its own session when
 * done.
 */
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.Tree;
using Solvorio.Treasury;
using Solvorio.WebData.RestApiResult;
using NHibernate;
using System.Data.Common;
using System.Globalization;
using System.Text.Json;

namespace Solvorio.WebData.Repositories
{


    public partial class PurchaseRepository : IPurchaseRepository
    {

        #region Single Purchase Doc

        /// <summary>
        /// Fields read with GetProperty (ID, IsRcv, ItemNo, HasMultiCurrency, Amount, Comments,
        /// DocNo) must be present or KeyNotFoundException is thrown; the rest are read with
        /// TryGetProperty and skipped when absent. Every nonzero ID is appended to xEditedIds,
        /// including IDs not found among the document's items.
        /// </summary>
        public CRcvPayDoc ConvertJsonToDocItem(CAbstractPurchaseDoc xPurchaseDoc, JsonElement i, IList<int> xEditedIds)
        {
            JsonElement tValue;
            int tMethodID = 0;
            CRcvPayMethod tMethod = null;
            CRcvPayDoc tRes = null;

            // The element's text is converted, so the JSON number 5 and the string "5" both give
            // 5, while a JSON null gives empty text and Convert.ToInt32 throws FormatException.
            var tID = Convert.ToInt32(i.GetProperty("ID").ToString());
            if (tID != 0)
                xEditedIds.Add(tID);

            // Only a saved document is searched; if no item has the ID, tRes stays null and a new
            // item is created below.
            if (!xPurchaseDoc.IsNew && tID != 0)
                tRes = xPurchaseDoc.GenericDoc.DocItems.Where(w => w.ID == tID).FirstOrDefault();


            // Method is optional; without it the factory below receives a null method.
            if (i.TryGetProperty("Method", out tValue))
            {
                tMethodID = Convert.ToInt32(tValue.GetProperty("ID").ToString());
                tMethod = CPersistable.Get<CRcvPayMethod>(tMethodID)!;
            }

            // Parsed from the element's text, so JSON true and the string "true" both give true.
            bool tIsRcv = Convert.ToBoolean($"{i.GetProperty("IsRcv")}");

            var tItem = tRes ?? CKernelMgr.Instance().RcvPayDocFactory(xPurchaseDoc, tMethod!);

            tItem.ItemNo = Convert.ToInt32(i.GetProperty("ItemNo").ToString());

            tItem.HasMultiCurrency = Convert.ToBoolean($"{i.GetProperty("HasMultiCurrency")}");
            // CurrentCurrency is read only when multi-currency is enabled globally, so the
            // property may be absent otherwise.
            if (CKernelMgr.Instance().UseMultiCurrency)
                tItem.CurrentCurrency = (ECurrency)Convert.ToInt32(i.GetProperty("CurrentCurrency").ToString());

            // InvariantCulture makes "12.5" parse as 12.5 whatever the server's culture is.
            tItem.Amount = Convert.ToDouble(i.GetProperty("Amount").ToString(), CultureInfo.InvariantCulture);

            tItem.Comments = i.GetProperty("Comments").ToString();
            tItem.DocNo = i.GetProperty("DocNo").ToString();

            if(i.TryGetProperty("SubSb", out JsonElement SubSbValue))
            {
                var tVal = SubSbValue.GetProperty("ID").ToString();
                // The TryParse result is ignored, so an empty or unparseable ID sets SubSbID to 0.
                int.TryParse(tVal, out int subSbID);                
                tItem.SubSbID = subSbID;
            }

            if (i.TryGetProperty("Place", out JsonElement placeValue))
            {
                var tVal = placeValue.GetProperty("ID").ToString();
                // As with SubSb, an unparseable Place ID gives PlaceID 0.
                int.TryParse(tVal, out int placeID);
                tItem.PlaceID = placeID;
            }

            // The type tests run in order and only the first match is applied, so an item that
            // satisfies several tests gets only the earliest branch.
            if (tItem is CSpentChq tSpentChq)
            {
                // For a spent cheque the bank details, due date and status go onto its linked
                // RcvChq object, not onto the item.
                if (i.TryGetProperty("Bank", out JsonElement tBnkProValue))
                {
                    tSpentChq.RcvChq.Bank = tBnkProValue.ToString();
                }
                if (i.TryGetProperty("Branch", out JsonElement AbraProValue))
                {
                    tSpentChq.RcvChq.Branch = AbraProValue.ToString();
                }
                if (i.TryGetProperty("BranchCode", out JsonElement tBranchCode))
                {
                    tSpentChq.RcvChq.BranchCode = tBranchCode.ToString();
                }
                if (i.TryGetProperty("AccountNo", out JsonElement tAccountNo))
                {
                    tSpentChq.RcvChq.AccountNo = tAccountNo.ToString();
                }
                if (i.TryGetProperty("DueDate", out JsonElement tDueDate))
                {
                    tSpentChq.RcvChq.DueDate = tDueDate.ToString();
                }
                if (i.TryGetProperty("Status", out JsonElement tStatus))
                {
                    tSpentChq.RcvChq.Status = (ERcvPayDocDueableStatus)Convert.ToInt32(tStatus.ToString());
                }
                if(i.TryGetProperty("RcvChq", out JsonElement tRcvChq))
                {
                    // The nested path RcvChq.SubSb.ID is required once RcvChq is present, and a
                    // missing level throws.
                    tSpentChq.RcvChq.SubSbID = Convert.ToInt32(tRcvChq.GetProperty("SubSb").GetProperty("ID").ToString());
                }
            }
            else if (tItem is CChq tChq && tMethod.IsRcv && tMethod.MethodType == ERcvPayMethodType.Chq)
            {
                // Used for a CChq whose method is a receiving cheque method; here the fields are
                // set on the item itself.
                if (i.TryGetProperty("Bank", out JsonElement tBnkProValue))
                {
                    tChq.Bank = tBnkProValue.ToString();
                }
                if (i.TryGetProperty("Branch", out JsonElement AbraProValue))
                {
                    tChq.Branch = AbraProValue.ToString();
                }
                if (i.TryGetProperty("BranchCode", out JsonElement tBranchCode))
                {
                    tChq.BranchCode = tBranchCode.ToString();
                }
                if (i.TryGetProperty("AccountNo", out JsonElement tAccountNo))
                {
                    tChq.AccountNo = tAccountNo.ToString();
                }
                if (i.TryGetProperty("DueDate", out JsonElement tDueDate))
                {
                    tChq.DueDate = tDueDate.ToString();
                }
                if (i.TryGetProperty("Status", out JsonElement tStatus))
                {
                    tChq.Status = (ERcvPayDocDueableStatus)Convert.ToInt32(tStatus.ToString());
                }
            }
            else if (tItem is CRcvPayDocDueable tNote && tMethod.IsPay && tMethod.IsNote)
            {
                // Used for dueable items whose method is a paying note; the status is read from
                // BondStatus, not from Status.
                if (i.TryGetProperty("Bank", out JsonElement tBnkProValue))
                {
                    tNote.Bank = tBnkProValue.ToString();
                }
                if (i.TryGetProperty("Branch", out JsonElement tBranchProValue))
                {
                    tNote.Branch = tBranchProValue.ToString();
                }
                if (i.TryGetProperty("DueDate", out JsonElement tDueDateValue))
                {
                    tNote.DueDate = tDueDateValue.ToString();
                }
                if (i.TryGetProperty("DocDate", out JsonElement tDocDateValue))
                {
                    tNote.DocDate = tDocDateValue.ToString();
                }
                if (i.TryGetProperty("BondStatus", out JsonElement tBondStatusValue))
                {
                    tNote.Status = (ERcvPayDocDueableStatus)Convert.ToInt32(tBondStatusValue.ToString());
                }
                if (i.TryGetProperty("Usage", out JsonElement tUsageValue))
                {
                    tNote.UsageID = Convert.ToInt32(tUsageValue.GetProperty("ID").ToString());
                }
                if (i.TryGetProperty("SubSb2", out JsonElement tsubSb2Value))
                {
                    var tSubSb2ID = Convert.ToInt32(tsubSb2Value.GetProperty("ID").ToString());
                    // SubSb2 is loaded as an entity by ID, whereas SubSb above is stored only as
                    // SubSbID.
                    tNote.SubSb2 = CPersistable.Get<CSubSb>(tSubSb2ID);
                }
            }
            else if (tItem is CPayChq tPayChq)
            {

                if (i.TryGetProperty("DueDate", out JsonElement tDueDateValue))
                {
                    tPayChq.DueDate = tDueDateValue.ToString();
                }

                // When present, this overwrites the DocNo already assigned from the common fields.
                if (i.TryGetProperty("DocNo", out JsonElement tDocNoValue))
                {
                    tPayChq.DocNo = tDocNoValue.ToString();
                }

                if (i.TryGetProperty("Reciever", out JsonElement tRecieverProValue))
                {
                    tPayChq.Reciever = tRecieverProValue.ToString();
                }
                if (i.TryGetProperty("Bank", out JsonElement tBnkProValue))
                {
                    tPayChq.Bank = tBnkProValue.ToString();
                }
                if (i.TryGetProperty("Branch", out JsonElement tBranchValue))
                {
                    tPayChq.Branch = tBranchValue.ToString();
                }

                if (i.TryGetProperty("AccountNo", out JsonElement tActNoValue))
                {
                    tPayChq.AccountNo = tActNoValue.ToString();
                }
                if (i.TryGetProperty("ChqDeck", out JsonElement tChqDeckJe))
                    tPayChq.ChqDeckID = Convert.ToInt32(tChqDeckJe.GetProperty("ID").ToString());

                // Status is read with GetProperty, so a pay cheque without Status throws.
                if (tItem is CPayChq tCPayChq)
                    tCPayChq.Status = (ERcvPayDocDueableStatus)Convert.ToInt32(i.GetProperty("Status").ToString());

            }
            else if (tItem is CBankNote tBankNote)
            {
                // Bank notes also require Status.
                tBankNote.Status = (ERcvPayDocDueableStatus)Convert.ToInt32(i.GetProperty("Status").ToString());
            }

            // Validation runs after every field is assigned, so it checks the final values.
            tItem.Validate(true);
            // Only new items are added, because reused items are already in DocItems; with a null
            // GenericDoc the item is returned but not attached.
            if (tItem.IsNew)
                xPurchaseDoc.GenericDoc?.DocItems.Add(tItem);

            return tItem;
        }

        /// <summary>
        /// Toggles a purchase document between Draft and Confirmed and runs the matching
        /// transition. Statuses ordered above Confirmed are kept as they are. The transition branch
        /// below is chosen from the computed target.
        /// </summary>
        public CAbstractPurchaseDoc ChangeStatusPurchaseDoc(CAbstractPurchaseDoc xPurchaseDoc, ISession xDbs)
        {
            //مبنا وضعیت سند هست.
            var tStatus = xPurchaseDoc.DocStatus <= EDocStatus.Confirmed
                ? (xPurchaseDoc.DocStatus == EDocStatus.Draft ? EDocStatus.Confirmed : EDocStatus.Draft)
                : xPurchaseDoc.DocStatus;

            // The current status and the target are passed before either transition runs; a Draft
            // document passes (Draft, Confirmed) and a Confirmed one passes (Confirmed, Draft).
            xPurchaseDoc.OnChangeStatus(xDbs, xPurchaseDoc.DocStatus, tStatus, false);

            // Items are revalidated against the session only when the document leaves Draft.
            if (xPurchaseDoc.DocStatus == EDocStatus.Draft)
            {
                foreach (var purchaseDocItem in xPurchaseDoc.Items)
                    purchaseDocItem.Validate(xDbs, true);
            }
            // A target of Draft goes down to Draft; any other target, including a status kept above
            // Confirmed, goes to UpToConfirm.
            if (tStatus == EDocStatus.Draft)
                xPurchaseDoc.DownToDraft(xDbs,false);
            else
            {
                // The cancelled-document check is on the confirm path only, so an idle document
                // can still be taken down to Draft.
                if (xPurchaseDoc.IsIdle)
                    throw new Exception("اين {0} باطل شده و نميتوان آن را تأييد كرد!".Translate(xPurchaseDoc.DocTypeTitle));
                xPurchaseDoc.UpToConfirm(xDbs,false);
            }


            return xPurchaseDoc;
        }

        /// <summary>
        /// Validates the document, optionally toggles the status, then saves and commits.
        /// OperationCanceledException is returned as the result's message. Any other error is
        /// rethrown with a fixed save-failure prefix.
        /// </summary>
        public async Task<CalrenorOkResult> SavePurchaseDoc(CAbstractPurchaseDoc xPurchaseDoc, bool xIgnoreWarning = false, bool xIsChangeState = false)
        {
            try
            {
                // The same session serves validation, the status change (through its Session),
                // saving and the commit.
                DBSession session = new DBSession();
                xPurchaseDoc.Validate(session);

                // The status toggle runs before the save, so the transition is persisted in the
                // same commit.
                if (xIsChangeState)
                    ChangeStatusPurchaseDoc(xPurchaseDoc, session.Session);

                xPurchaseDoc.Save(session);
                // The commit runs only after Save returns, so an exception in any earlier step
                // skips it.
                session.Commit();


                // A null Message marks success.
                return new() { Message = null, Data = null };

            }
            catch (OperationCanceledException tCanceled)
            {
                return new CalrenorOkResult { Message = tCanceled.Message, Data = null };
            }
            catch (Exception ex)
            {
                // Only the inner exception's message is kept in the new text; the original
                // exception is not attached.
                throw new Exception($"متأسفانه سند مورد نظر قابل ذخيره سازي نميباشد!{Environment.NewLine}{ex.Message}");
            }
        }

        /// <summary>
        /// A document that is already idle returns an empty result. If it has ledger items and
        /// IgnoreWarning is false, it returns a translated confirmation message with null Data and
        /// changes nothing; a call with IgnoreWarning true goes on to SetIdle. Success returns the
        /// document as Data with an empty Message, which tells it apart from the warning result.
        /// </summary>
        public Task<CalrenorOkResult> SetIdlePurchaseDoc(CAbstractPurchaseDoc xPurchaseDoc, bool IgnoreWarning = false)
        {
            return CalrenorOther.RunAsync(() =>
            {
                try
                {
                    if (xPurchaseDoc.IsIdle)
                        return new CalrenorOkResult();
                    if (xPurchaseDoc.GenLdItems.Count > 0 && !IgnoreWarning)
                    {
                        // Two translated sentences with the document description are joined into
                        // one message.
                        string Message = " با ابطال كردن {0} سند حسابداري آن حذف مي شود و غير قابل برگشت مي باشد. آيا {0} باطل شود؟".Translate(xPurchaseDoc.DocDescription);
                        Message += "   ابطال كردن {0} غير قابل برگشت مي باشد. آيا {0} باطل شود؟".Translate(xPurchaseDoc.DocDescription);
                        return new CalrenorOkResult() { Message = Message, Data = null };
                    }
                    xPurchaseDoc?.SetIdle();
                }
                catch (Exception ex)
                {
                    // Only the message is kept; the exception type and stack trace are lost.
                    throw new Exception(ex.Message);
                }

                return new CalrenorOkResult() { Message = "", Data = xPurchaseDoc };
            });
        }

        #endregion

        /// <summary>
        /// Delegates to the static lookup on CAbstractPurchaseDoc.
        /// </summary>
        public CPurchaseDocItem GetPreInvoiceItem(string xDocDate, int xGoodID, int xBatchID)
        {
            return CAbstractPurchaseDoc.GetPreInvoiceItem(xDocDate, xGoodID, xBatchID);
        }

        #region PurchaseReqList

        public IFormFieldContainer GetPurchaseReqList(ViewModel? xFiltersValue = null)
        {
            FormFieldCollection tFormFields = new();
            // The side view is built for the inbound inventory request type and the purchase agent
            // factory, then reset before its controls are built.
            var tForm = tFormFields.AddPurchaseReqSideView(CInventoryMgr.InvDocTypeFactory.InvReqInType, CPersonMgr.GetFactory<IPurchaseAgent>())
                .Reset();
            tForm.BuildControls();

            // Filter values are applied after BuildControls, so the controls they fill already
            // exist.
            if (xFiltersValue is not null)
                tForm.SetValues(xFiltersValue);

            return tForm;
        }

        public ViewModel ConvertPurchaseReqsProxyToViewModel(PurchaseReqProxy xPurchaseReqProxy)
        {
            // Each field falls back on its own, so a null proxy gives a row of zeros, empty
            // strings and the default EDocStatus.
            var tViewModel = new ViewModel()
            {
                { "ID", xPurchaseReqProxy?.ID ?? 0 },
                { "DocNo", xPurchaseReqProxy?.DocNo ?? 0 },
                { "DocDate", xPurchaseReqProxy?.DocDate ?? "" },
                { "PurchaseAgentName", xPurchaseReqProxy?.PurchaseAgentName ?? "" },
                { "PlaceName", xPurchaseReqProxy?.PlaceName ?? "" },
                { "ProjectName", xPurchaseReqProxy?.ProjectName ?? "" },
                { "Comments", xPurchaseReqProxy?.Comments ?? "" },
                { "DocStatus", xPurchaseReqProxy?.DocStatus ?? default(EDocStatus) },
                { "DocStatusTitle", xPurchaseReqProxy?.DocStatusTitle ?? "" },
                { "DerivedPurchaseInquiryCount", xPurchaseReqProxy?.DerivedPurchaseInquiryCount ?? 0 },
                { "DerivedPurchaseOrderCount", xPurchaseReqProxy?.DerivedPurchaseOrderCount ?? 0 },
                { "DerivedPurchaseInvoiceCount", xPurchaseReqProxy?.DerivedPurchaseInvoiceCount ?? 0 },
                { "RefDocNo", xPurchaseReqProxy?.RefDocNo ?? 0 },
                { "AttachmentCount", xPurchaseReqProxy?.AttachmentCount ?? 0 },
            };

            return tViewModel;
        }
        #endregion


        #region PurchaseRequest

        public Task<CPurchaseReq> GetPurchaseRequest(int xID = 0)
        {
            // The stock check runs before both creation and loading, so neither is possible while
            // the current stock is being adjusted.
            return CalrenorOther.RunAsync(() =>
            {
                // اگر انبار در حال انبار گرداني باشد
                if (CInventoryMgr.Instance().CurrentStock.InAdjust)
                    throw new Exception("انبار جاري در حال انبارگرداني است".Translate());

                // ID 0 creates a new inbound request; any other ID is loaded through the kernel
                // and cast, which throws InvalidCastException if the loaded document is not a
                // CPurchaseReq.
                return xID == 0
                ? (CPurchaseReq)CInvReqBase.New(CInventoryMgr.InvDocTypeFactory.InvReqInType)
                : (CPurchaseReq)CKernelMgr.Instance().LoadDoc(xID, true);
            });
        }

        public Task<CPurchaseReq> GetxPurchaseRequest(int xID = 0)
        {
            return CalrenorOther.RunAsync(() =>
            {
                // This session is owned here and closed in the finally block on every path,
                // including the null return.
                DBSession tDbs = new DBSession(false, true);

                try
                {
                    CPurchaseReq? tResult = CPersistable.GetX<CPurchaseReq>(tDbs, xID);

                    // A missing request returns null instead of throwing.
                    if (tResult is null)
                        return null!;

                    // Each item's Good and Batch get OnGetX with the same session before it is
                    // closed.
                    foreach (var item in tResult?.Items)
                    {
                        ((IPersistable)item.Good)?.OnGetX(tDbs.Session);
                        ((CPersistable)item.Batch)?.OnGetX(tDbs.Session);
                    }

                    return tResult!;
                }
                finally
                {
                    tDbs.Close();
                }
            });
        }

        #endregion
    }
}
