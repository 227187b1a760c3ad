/*
 * Maps a posted view model onto a purchase request, saves it with an optional status change,
 * creates follow-up purchase documents from a request, and serves additional-charge reference
 * records and their view-model forms. The conversion reads each linked entity as a JSON object
 * with an ID and loads it. It then reconciles the item list: posted non-zero IDs update saved
 * items, zero IDs create new ones, and saved items that were not posted are dropped. Saving runs
 * on a background task with one database session, so the save and the status change commit
 * together. Document generation reloads the request and checks the matching conversion permission
 * before delegating to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.TaxGov;
using System.Collections;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Inventory;
using Solvorio.Resource;
using System.Text.Json;
using System.Globalization;

using CalrenorGoodData = Solvorio.Good;
using Solvorio.Purchase;

namespace Solvorio.WebData.Repositories
{
    public partial class PurchaseRepository : IPurchaseRepository
    {
        #region Purchase Request Methods

        /// <summary>
        /// Fills and returns the same xPurchaseReq instance rather than a copy, and awaits a
        /// database load for each linked entity and each item's good.
        /// </summary>
        public async Task<CPurchaseReq> ConvertViewModelToPurchaseRequest(CPurchaseReq xPurchaseReq, ViewModel xModel)
        {
            ViewModel vmAgent;

            xPurchaseReq.DocDate = $"{xModel["DocDate"]}".CalrenorPersianCharNormalization();
            xPurchaseReq.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization();
            // A missing ObjVer counts as 0 before it is compared with the loaded version.
            var objVer = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
            CPersistable.ValidateObjectVersion(xPurchaseReq.ObjVer, objVer, xPurchaseReq.GenericDoc?.DocDescription ?? "");

            if (xModel.ContainsKey("DocNo"))
                xPurchaseReq.DocNo = Convert.ToInt32($"{xModel["DocNo"] ?? "0"}");

            // RefDoc arrives as JSON text; an empty ID gives 0, and an explicit RefDocID key later
            // overrides whatever this yields.
            var refDoc = xModel["RefDoc"] != null ? JsonDocument.Parse($"{xModel["RefDoc"]}")?.RootElement : (JsonElement?)null;
            xPurchaseReq.RefDocID = refDoc != null && $"{refDoc.Value.GetProperty("ID")}".CalrenorNotEmpty() ? Convert.ToInt32($"{refDoc.Value.GetProperty("ID")}") : 0;
            if (xModel.ContainsKey("RefDocID"))
                xPurchaseReq.RefDocID = Convert.ToInt32($"{xModel["RefDocID"] ?? "0"}");

            // Stock, Place, SubSb, Center and Project all follow this pattern: an absent key or an
            // empty ID gives 0, and that 0 is still passed to GetAsync.
            var stock = xModel["Stock"] != null ? JsonDocument.Parse($"{xModel["Stock"]}")?.RootElement : (JsonElement?)null;
            var stockID = stock != null && $"{stock.Value.GetProperty("ID")}".CalrenorNotEmpty() ? Convert.ToInt32($"{stock.Value.GetProperty("ID")}") : 0;
            xPurchaseReq.Stock = await CPersistable.GetAsync<CStock>(stockID);

            var place = xModel["Place"] != null ? JsonDocument.Parse($"{xModel["Place"]}")?.RootElement : (JsonElement?)null;
            var placeID = place != null && $"{place.Value.GetProperty("ID")}".CalrenorNotEmpty() ? Convert.ToInt32($"{place.Value.GetProperty("ID")}") : 0;
            xPurchaseReq.Place = await CPersistable.GetAsync<CPlace>(placeID);

            var subSb = xModel["SubSb"] != null ? JsonDocument.Parse($"{xModel["SubSb"]}")?.RootElement : (JsonElement?)null;
            var subSbID = subSb != null && $"{subSb.Value.GetProperty("ID")}".CalrenorNotEmpty() ? Convert.ToInt32($"{subSb.Value.GetProperty("ID")}") : 0;
            xPurchaseReq.SubSb = await CPersistable.GetAsync<CSubSb>(subSbID);

            var center = xModel["Center"] != null ? JsonDocument.Parse($"{xModel["Center"]}")?.RootElement : (JsonElement?)null;
            var centerID = center != null && $"{center.Value.GetProperty("ID")}".CalrenorNotEmpty() ? Convert.ToInt32($"{center.Value.GetProperty("ID")}") : 0;
            xPurchaseReq.Center = await CPersistable.GetAsync<CCenter>(centerID);

            var project = xModel["Project"] != null ? JsonDocument.Parse($"{xModel["Project"]}")?.RootElement : (JsonElement?)null;
            var projectID = project != null && $"{project.Value.GetProperty("ID")}".CalrenorNotEmpty() ? Convert.ToInt32($"{project.Value.GetProperty("ID")}") : 0;
            xPurchaseReq.Project = await CPersistable.GetAsync<CProject>(projectID);

            if(xModel.ContainsKey("PurchaseInquiryCount"))
                xPurchaseReq.PurchaseInquiryCount = Convert.ToInt32($"{xModel["PurchaseInquiryCount"] ?? "0"}");

            // The agent is read only when agents are enabled and the value is already a
            // JsonElement; other keys are handled through their string form.
            if (CPurchaseMgr.UsePurchaseAgent && xModel["PurchaseAgent"] is JsonElement jsAgent && (vmAgent = JsonSerializer.Deserialize<ViewModel>(jsAgent)) != null)
                xPurchaseReq.PurchaseAgent = await CPersistable.GetAsync<IPerson>(Convert.ToInt32($"{vmAgent["ID"]}"));

            // Every conversion moves a draft request to Sent, and any other status is left
            // unchanged.
            if (xPurchaseReq.DocStatus == EDocStatus.Draft) xPurchaseReq.DocStatus = EDocStatus.Sent;
            // Items is required; with no Items key the formatted text is empty, and
            // JsonDocument.Parse throws on it.
            var jsItems = JsonDocument.Parse($"{xModel["Items"]}").RootElement;
            var items = jsItems.EnumerateArray();
            var editedIds = new List<int>();
            foreach (var i in items)
            {
                var id = Convert.ToInt32($"{i.GetProperty("ID")}");
                // The ID is recorded before the good is checked, so a saved row posted without a
                // good is skipped below yet is not removed by the cleanup loop.
                if (id != 0) editedIds.Add(id);
                // Saved items are matched only on a request that is not new; a zero ID or a new
                // request always produces a fresh item.
                var existedItem = !xPurchaseReq.IsNew && id != 0 ? xPurchaseReq.Items.Where(w => w.ID == id).FirstOrDefault() : null;
                var newItem = existedItem ?? xPurchaseReq.NewItem();
                var jsGood = i.GetProperty("Good");
                var vmGood = JsonSerializer.Deserialize<ViewModel>(jsGood);
                if (vmGood != null)
                {
                    var goodID = Convert.ToInt32($"{vmGood["ID"] ?? 0}");
                    newItem.Good = await CPersistable.GetAsync<CalrenorGoodData.IGood>(goodID);
                }
                // Rows whose good cannot be resolved to a non-zero ID are left out of the update
                // entirely.
                if ((newItem.Good?.ID ?? 0) == 0) continue;
                newItem.Dsc = $"{i.GetProperty("Dsc")}".CalrenorPersianCharNormalization();
                // In packing mode the pack count is bound and InputQty is ignored; invariant
                // culture makes "2.5" parse as 2.5 whatever the server culture is.
                if (CalrenorGoodData.CGoodMgr.Instance().UsePacking)
                    newItem.PackCountForBinding = Convert.ToDouble($"{i.GetProperty("PackCount")}", CultureInfo.InvariantCulture);
                else newItem.InputQty = Convert.ToDouble($"{i.GetProperty("InputQty")}", CultureInfo.InvariantCulture);

                if ($"{i.GetProperty("UnitID")}".CalrenorNotEmpty()) newItem.UnitID = Convert.ToInt32($"{i.GetProperty("UnitID")}");

                // The packing ID is read from the nested Packing object only when packing is
                // enabled and the element's text is not empty.
                if (CalrenorGoodData.CGoodMgr.Instance().UsePacking && $"{i.GetProperty("Packing")}".CalrenorNotEmpty()) newItem.PackingID = Convert.ToInt32($"{i.GetProperty("Packing").GetProperty("ID")}");
                // Runs after the quantity, unit and packing are set, so the computed quantity
                // reflects all three.
                newItem.calcQty();

                newItem.Validate(true);
                // The Contains check stops an updated existing item from being added a second
                // time.
                if (!xPurchaseReq.Items.Contains(newItem)) xPurchaseReq.Items.Add(newItem);
            }

            // The loop works on a snapshot list because it removes from Items while enumerating;
            // unsaved items with ID 0 are never removed here.
            var remItems = xPurchaseReq.Items?.ToList();
            foreach (var i in remItems)
                if (i.ID != 0 && !editedIds.Contains(i.ID)) xPurchaseReq.Items.Remove(i);

            return xPurchaseReq;
        }
        /// <summary>
        /// With xIsChangeStatus set, the status toggle runs in the same session before the single
        /// commit, so the two are persisted together.
        /// </summary>
        public Task<CPurchaseReq> SavePurchaseRequest(CPurchaseReq xPurchaseReq, bool xIsChangeStatus = false)
        {
            var task = CalrenorOther.RunAsync(() =>
            {
                var dbs = new DBSession(false, true);
                try
                {
                    xPurchaseReq?.Save(dbs);
                    if (xIsChangeStatus)
                    {
                        ChangeStatusPurchaseRequest(xPurchaseReq, dbs.Session);
                    }
                    dbs.Commit();
                    return xPurchaseReq;
                }
                catch (Exception ex)
                {
                    // Callers receive only the original message, wrapped in a plain Exception.
                    throw new Exception(ex.Message);
                }
                finally
                {
                    // The session is closed on success and on failure.
                    dbs.Close();
                }
            });
            return task;
        }
        /// <summary>
        /// Toggles between Sent and Confirmed by enum order: Sent becomes Confirmed and goes
        /// through UpToConfirm, while any other status at or below Confirmed becomes Sent and goes
        /// through DownToDraft. A status above Confirmed is kept, and because it is not Sent it
        /// goes through UpToConfirm.
        /// </summary>
        public CInvReqBase ChangeStatusPurchaseRequest(CInvReqBase xPurchaseReq, NHibernate.ISession xDbs)
        {
            var newStatus = xPurchaseReq.DocStatus <= EDocStatus.Confirmed
                ? (xPurchaseReq.DocStatus == EDocStatus.Sent ? EDocStatus.Confirmed : EDocStatus.Sent)
                : xPurchaseReq.DocStatus;
            // OnChangeStatus receives the old status before either transition method runs.
            xPurchaseReq.OnChangeStatus(xDbs, xPurchaseReq.DocStatus, newStatus, false);
            if (newStatus == EDocStatus.Sent)
                xPurchaseReq.DownToDraft(xDbs, false);
            else xPurchaseReq.UpToConfirm(xDbs, false);
            return xPurchaseReq;
        }
        /// <summary>
        /// Only the four document types checked here need a permission; any other type goes
        /// straight to the request's own generator.
        /// </summary>
        public async Task<CalrenorGoodData.IGoodDocRef> GeneratePurchaseDoc(int xPurchaseRequestID, Type xPurchaseDocType)
        {
            var purchaseReq = await GetPurchaseRequest(xPurchaseRequestID);
            // If the request is not found, the ?? false makes each of these checks throw for its
            // type.
            if (xPurchaseDocType == CPurchaseMgr.PurchaseDocTypeFactory.PurchaseOrderType && !(purchaseReq?.CanConvertToPurchaseOrder ?? false)) throw new Exception($"دسترسي توليد {CPurchaseMgr.PurchaseOrderTitle} وجود ندارد");
            if (xPurchaseDocType == CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInquiryType && !(purchaseReq?.CanConvertToPurchaseInquiry ?? false)) throw new Exception($"دسترسي توليد {CPurchaseMgr.PurchaseInquiryTitle} وجود ندارد");
            if (xPurchaseDocType == CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType && !(purchaseReq?.CanConvertToPurchaseInvoice ?? false)) throw new Exception($"دسترسي توليد {CPurchaseMgr.PurchaseInvoiceTitle} وجود ندارد");
            if (xPurchaseDocType == ((Solvorio.Purchase.CInvDocTypeFactory)(object)CInventoryMgr.InvDocTypeFactory).PurchaseReqComplimentType && !(purchaseReq?.CanConvertToPurchaseReqCompliment ?? false)) throw new Exception($"دسترسي توليد تعديل درخواست خريد وجود ندارد");
            var res = purchaseReq?.GeneratePurchaseDoc(xPurchaseDocType);
            // A false first flag returns null quietly, while a true flag with no document throws
            // with the request's description in the message.
            if (!(res?.Item1 ?? false))
                return null;
            if ((res?.Item2) == null)
                throw new Exception("{0} مانده خريد نشده ندارد".Translate($"{purchaseReq?.DocDescription}"));
            return res?.Item2;
        }
        /// <summary>
        /// The doubled braces emit a literal {0} into the query passed to GetAsync; the subquery
        /// selects the SubSb of the Vendor on the document of the given type with ID xID.
        /// </summary>
        public Task<CSubSb> GetPurchaseDocVendorSubs(Type xPurchaseDocType, int xID = 0) => CPersistable.GetAsync<CSubSb>($"{{0}}.ID=(Select sd.Vendor.SubSb From {xPurchaseDocType} sd Where sd.ID={xID})");

        #endregion Purchase Request Methods

        /// <summary>
        /// Runs the synchronous lookup on a thread-pool task; the as cast gives null if the result
        /// is not an IList of CPurchaseApxRef.
        /// </summary>
        public Task<IList<CPurchaseApxRef>> GetApxRefs()
        {
            return new TaskFactory<IList<CPurchaseApxRef>>().StartNew(() => CPurchaseApxRef.GetApxRefs() as IList<CPurchaseApxRef>);
        }
        public Task<CPurchaseApxRef> GetApxRef(int xID)
        {
            // An ID of 0 returns a new unsaved reference instead of loading one.
            return new TaskFactory<CPurchaseApxRef>().StartNew(() => xID != 0 ? CPersistable.Get<CPurchaseApxRef>(xID) : CPurchaseApxRef.NewApxRef());
        }

        /// <summary>
        /// The charge and its ApxRef each carry their Account in the same nested shape, with a null
        /// entry when the account is missing, and the account code is sent as a string.
        /// </summary>
        public ViewModel ConvertApxToViewModel(CAbstractPurchaseDocApx xApx)
        {
            var vm = new ViewModel() {
                        { "ID", xApx.ID },
                        { "IsActive", xApx.IsActive },
                        { "Amount", xApx.Amount },
                        { "Account", xApx.Account == null ? null : new ViewModel() { { "ID", xApx.Account.ID }, { "TTMSChapterType",  xApx.Account?.TTMSChapterType }, { "Code", xApx.Account.Code.ToString() }, { "CodeName", xApx.Account.AccountCodeName }, { "IsLeaf", xApx.Account?.IsLeaf ?? false }, { "HasSubSb", xApx.Account?.HasSubSb == true }, { "HasCenter", xApx.Account?.HasCenter == true }, { "HasProject", xApx.Account?.HasProject == true }, { "HasMultiCurrency", xApx.Account?.HasMultiCurrency == true } } },
                        {"ApxRef", xApx.ApxRef == null ? null : new ViewModel() { { "ID", xApx.ApxRef.ID }, { "IsActive", xApx.ApxRef.IsActive }, { "Invisible", xApx.ApxRef.Invisible }, { "IsNegative", xApx.ApxRef.IsNegative },
                            { "Account", xApx.ApxRef.Account == null ? null : new ViewModel() { { "ID", xApx.ApxRef.Account.ID }, { "TTMSChapterType",  xApx.ApxRef.Account?.TTMSChapterType },  { "Code", xApx.ApxRef.Account.Code.ToString() }, { "CodeName", xApx.ApxRef.Account.AccountCodeName }, { "IsLeaf", xApx.ApxRef.Account?.IsLeaf ?? false }, { "HasSubSb", xApx.ApxRef.Account?.HasSubSb == true }, { "HasCenter", xApx.ApxRef.Account?.HasCenter == true }, { "HasProject", xApx.ApxRef.Account?.HasProject == true }, { "HasMultiCurrency", xApx.ApxRef.Account?.HasMultiCurrency == true } } },
                            { "Amount", xApx.ApxRef.Amount }, { "Percent", xApx.ApxRef.Percent }, { "Title", xApx.ApxRef.Title }, { "Type", xApx.ApxRef.Type },
                        } },
                        { "IsNegative", xApx.IsNegative }, { "Percent", xApx.Percent }, { "Title", xApx.Title }, { "Type", xApx.Type } };
            return vm;
        }
        public ViewModel ConvertApxRefToViewModel(CPurchaseApxRef apxRef)
        {
            // Unlike the charge projection, IsLeaf is always true here and the code name comes
            // from Account.CodeName.
            var vm = new ViewModel() {
                    { "ID", apxRef.ID }, { "IsIdle", apxRef.IsIdle }, { "Title", apxRef.Title },
                    { "Type", apxRef.Type }, { "Amount", apxRef.Amount }, { "Percent", apxRef.Percent },
                    { "AccountName", apxRef.AccountName },
                    { "Account", apxRef.Account == null ? null : new ViewModel() { { "ID", apxRef.Account.ID }, { "TTMSChapterType", apxRef.Account.TTMSChapterType }, { "Code", apxRef.Account.Code.ToString() }, { "CodeName", apxRef.Account.CodeName }, { "IsLeaf", true }, { "HasSubSb", apxRef.Account.HasSubSb }, { "HasCenter", apxRef.Account.HasCenter }, { "HasProject", apxRef.Account.HasProject }, { "HasMultiCurrency", apxRef.Account.HasMultiCurrency } } },
                    { "IsNegative", apxRef.IsNegative }, { "Invisible", apxRef.Invisible},
                    { "TypeText", apxRef.TypeText }
                };
            return vm;
        }
    }
}
