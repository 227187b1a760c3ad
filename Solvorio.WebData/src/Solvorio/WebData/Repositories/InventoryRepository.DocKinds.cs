/*
 * Converts inventory requests and inventory document kinds into ViewModel dictionaries for the web
 * layer, and wraps CInvDocKind lookups, saves, deletes and merges as tasks.
 * ConvertInvRequestToViewModel builds a nested header, an array of item rows and, on request, a
 * list of outgoing requests of the current stock that can serve as reference documents.
 * ConvertInvDocKindToViewModel writes each account as a sub-view carrying "Code", which
 * ConvertViewModelToInvDocKind parses back into account codes. MergeInvDocKind moves documents
 * from the higher-ID kind to the lower one and deletes the other kind in one DBSession that is
 * committed only at its end. Several methods start synchronous calls with Task.Start, so those
 * calls run on a thread-pool thread.
 */
#pragma warning disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Person;
using Solvorio.TaxGov;
using Solvorio.WebData;
using Solvorio.Tree;
using NHibernate;
using System.Data;
using System.Numerics;
using System.Data.SqlTypes;
using Solvorio.Purchase;
using Solvorio.AccessControl;
using Solvorio.Market;

namespace Solvorio.WebData.Repositories
{
    using NHibernate;
    using System.Threading.Tasks;
    public partial class InventoryRepository : IInventoryRepository
    {
        /// <summary>
        /// A null request gives null. Otherwise text fields go through string interpolation, so a
        /// missing value becomes "" rather than null, while most nested IDs fall back to 0.
        /// "Readonly" is true for every status except temporary.
        /// </summary>
        public ViewModel ConvertInvRequestToViewModel(CInvReqBase xInvReqBase, bool xGetRefDocs = false)
        {
            // Because of this return, the later accesses without ?., such as
            // xInvReqBase.DocStatusTitle and xInvReqBase.Items, never meet a null request.
            if (xInvReqBase == null) return null;
            // For example, a request without a Place gives PlaceDsc "", Place.ID 0 and Place.Name
            // "". SubSb.ID has no ?? fallback, so it stays null when SubSb is missing. RefDocID is
            // -1 unless a loaded RefDoc has an ID above 0.
            var vNodeSelf =
            new ViewModel()
            {
                {"ID", xInvReqBase?.ID},
                {"PlaceDsc", $"{ xInvReqBase?.Place?.DisplayName}"},
                {"UserAllowConfirm",  xInvReqBase?.UserAllowConfirm()??false },
                {"Place",
                   new ViewModel
                   {
                      {"ID",xInvReqBase?.Place?.ID??0},
                      {"Name", $"{ xInvReqBase?.Place?.Name}" },
                      {"Code",  xInvReqBase?.Place?.Code??0 },
                      {"CodeName",  $"{ xInvReqBase?.Place?.CodeName}" }
                   } },
                {"ProjectDsc", $"{ xInvReqBase?.Project?.DisplayName}"},
                {"Project",
                    new ViewModel
                    {
                       {"ID",xInvReqBase?.Project?.ID??0},
                       {"Name", $"{ xInvReqBase?.Project?.Name}" },
                       {"Code",  xInvReqBase?.Project?.Code??0 },
                       {"CodeName", $"{ xInvReqBase?.Project?.CodeName}" }
                    }},

                { "SubSbDsc", $"{ xInvReqBase?.SubSb?.DisplayName}" },
                {"SubSb",
                   new ViewModel
                   {
                      {"ID",xInvReqBase?.SubSb?.ID },
                      {"Name", $"{ xInvReqBase?.SubSb?.Name}" },
                      {"Code",  xInvReqBase?.SubSb?.Code??0 },
                      {"CodeName", $"{ xInvReqBase?.SubSb?.CodeName}" }
                   }},
                { "CenterDsc",$"{ xInvReqBase?.Center?.DisplayName}"  },
                 { "Center",
                   new ViewModel
                   {
                      {"ID", xInvReqBase?.Center?.ID??0 },
                      {"Name", $"{ xInvReqBase?.Center?.Name}" },
                      {"Code", xInvReqBase?.Center?.Code??0 },
                      {"IsLeaf",  xInvReqBase?.SubSb?.IsLeaf},
                      {"CodeName",  $"{ xInvReqBase?.Center?.CodeName}" }
                   }},
                {"DocDate", $"{ xInvReqBase?.DocDate}"},
                {"DocNo", $"{ xInvReqBase?.DocNo}"},
                {"ObjVer", $"{ xInvReqBase?.ObjVer}"},
                {"Comments", $"{ xInvReqBase?.Comments}"},
                {"DocStatus",  xInvReqBase?.DocStatus},
                {"DocStatusTitle", xInvReqBase.DocStatusTitle },
                {"DocType", xInvReqBase.DocType  },
                {"DocTypeTitle", xInvReqBase.DocTypeTitle },
                {"StockName", xInvReqBase.StockName},
                {"Stock",new ViewModel
                {
                    {"ID", xInvReqBase?.StockID??0 },
                    {"Name",  $"{ xInvReqBase?.StockName}" },
                    {"InAdjust", xInvReqBase?.Stock?.InAdjust??false },
                    {"AdjustDate", $"{xInvReqBase?.Stock?.AdjustDate}"},
                    {"PricingDate", $"{xInvReqBase?.Stock?.PricingDate}"}
                }},
                { "RefDocID", xInvReqBase?.RefDoc?.ID>0? xInvReqBase?.RefDocID:-1   },
                { "Readonly", !(xInvReqBase.DocStatus == EDocStatus.temporary) },
                { "ExistTypeContract", CSystem.ExistType("Solvorio.Contract.CContract")||(AppConfig.Instance().UseContract) },
                {"RefDoc",
                   new ViewModel
                   {
                      {"ID",xInvReqBase?.RefDocID??-1 },
                      {"DocDate", $"{xInvReqBase?.RefDocDate}"},
                      {"DocNo", $"{ xInvReqBase?.RefDocNo}"},
                      {"DocTypeTitle", $"درخواست شماره  {xInvReqBase?.RefDocNo} - تاريخ  {xInvReqBase?.RefDocDate}"},
                      {"Comments", $"{ xInvReqBase?.RefDoc?.Comments}"},
                    } },
                {"ClassName", $"{xInvReqBase.ClassName}" }
            };

            // The array is sized from Items.Count and filled by index in the loop below, so its
            // length matches the item count.
            var vNodeItems = new ViewModel[xInvReqBase.Items.Count];

            for (var i = 0; i < xInvReqBase.Items.Count; i++)
            {
                // Each pass turns Items into a list and takes element i, so rows follow the
                // enumeration order of the collection.
                var item = xInvReqBase.Items.ToList()[i];
                // Units fall back in steps: an item UnitID above 0 wins, otherwise the good's
                // UnitID, otherwise 0. For example, UnitID 0 with Good.UnitID 7 gives 7.
                // ExpUnitName also falls back to the good's unit name when it is an empty string,
                // not only when it is null. Packing numbers default to 0 and packing names to "".
                vNodeItems[i] = new ViewModel
                {
                    {"ID",item.ID},
                    {"RowNo",item.RowNo},
                    {"Dsc",item.Dsc},
                    {"GoodID",item.GoodID},
                    {"Good",new ViewModel
                        {
                            {"ID", item.GoodID},
                            {"Code", item.Good?.Code.ToString()},
                            {"CodeName", item.Good?.CodeName},
                            {"DefaultUnitOrPackingID", item.Good?.DefaultUnitOrPackingID},
                            {"Name", item.Good?.Name },
                            {"IsLeaf", true },
                            {"UnitID",item.Good?.UnitID??0 },
                            {"Unit",new ViewModel {
                                {"ID", item?.Good?.UnitID??0 },
                                {"Name",item.Good ?.UnitName },
                            } }
                        }
                    },
                    {"UnitID", item.UnitID > 0? item.UnitID: item?.Good?.UnitID??0  },
                    {"UnitName", item.UnitName??item?.Good?.UnitName },
                    {"Unit",new ViewModel {
                                {"ID", item.UnitID > 0? item.UnitID: item?.Good?.UnitID??0 },
                                {"Name",item.UnitName??item?.Good?.UnitName },
                            } },
                    {"InvReqID", item.InvReqID},
                    {"InvReq",new ViewModel
                                {
                                    {"ID", item.InvReq?.ID },
                                    {"DocDate", $"{ item.InvReq?.DocDate}"},
                                    {"DocNo", $"{ item.InvReq?.DocNo}"},
                                    {"DocStatus", $"{ item.InvReq?.DocStatus}"},
                                    {"DocStatusTitle", item.InvReq?.DocStatusTitle},
                                    {"DocType", item.InvReq?.DocType},
                                    {"DocTypeTitle", item.InvReq?.DocTypeTitle}
                                }
                    },
                    {"VaseCount",item.VaseCount},
                    {"PackCount",item.PackCount},
                    {"PackerID",item.PackerID},
                     {"Packer",new ViewModel
                        {
                            {"ID",item.PackerID},
                             {"CodeName", item.Packer?.Name},
                            {"Name", item.Packer?.Name }
                        } },
                    {"PackingID",item.PackingID},
                    {"Packing",new ViewModel
                        {
                            {"ID",item.PackingID},
                            {"VaseInPack", item.Packing?.VaseInPack ?? 0},
                            {"QtyInVase", item.Packing?.QtyInVase ?? 0},
                            {"Qty", item.Packing?.Qty ?? 0},
                            {"Name", item.Packing?.Name ?? "" },

                              {"PackingGoodName", item.Packing?.PackingGood?.Name ?? "" },

                             {"PackingGoodID", item.Packing?.PackingGood?.ID??0 }
                        }
                    },
                    { "ExpLimitQty", item.ExpLimitQty ?? 0 },
                    { "ExpUnitID", item.ExpUnitID > 0? item.ExpUnitID: item?.Good?.UnitID??0 },
                    { "ExpUnitName", item.ExpUnitName?.NotEmpty()==true?item.ExpUnitName: item?.Good?.UnitName},
                    { "ExpUnit",new ViewModel {
                                { "ID", item.ExpUnitID > 0? item.ExpUnitID: item?.Good?.UnitID??0 },
                                { "Name", item.ExpUnitName?.NotEmpty()==true?item.ExpUnitName: item?.Good?.UnitName},
                            } },
                    { "RefExpUnitID", item.RefExpUnitID ?? 0 },
                     {"RefExpUnit",new ViewModel
                        {
                            {"ID",item.RefExpUnitID ?? 0 },
                        }
                    },

                    {"InputQty",item.InputQty},
                    {"Qty",item.Qty},

                };

            }
            // nameof gives the key "Items", so the rows sit under the same key as the document's
            // Items property.
            vNodeSelf[nameof(CInvDoc.Items)] = vNodeItems;

            // Reference documents are gathered only when the caller asks for them, because this
            // path queries the database.
            if (xGetRefDocs)
            {
                // The filter starts empty, so when there is no current stock the query returns
                // outgoing requests from every stock.
                var whereClause = "";
                IList lstrefdocs = new ArrayList();
                // Only incoming requests fill lstrefdocs. For any other request it stays an empty
                // ArrayList, and "RefDocs" is set to an empty array.
                if (xInvReqBase is CInvReqIn)
                {
                    // The current stock comes from the CInventoryMgr singleton. When it is set,
                    // the candidate requests are limited to that stock's ID.
                    CStock vStock = CInventoryMgr.Instance().CurrentStock;
                    if (vStock != null) whereClause =
                        Condition.Merge(whereClause, "{0}.Stock.ID=" + vStock.ID.ToString());
                    // The column list fixes the positions the loop reads: 0 ID, 1 DocDate, 2
                    // DocNo, 3 Comments. Rows come newest first, and DocNo descending breaks ties
                    // within a date.
                    lstrefdocs = CGoodMgr.Instance().GetDocList2Array(
                        "InvReqOut", "{0}.ID, {0}.GenericDoc.DocDate, " + "{0}.GenericDoc.DocNo, {0}.GenericDoc.Comments",
                        whereClause + " Order By {0}.GenericDoc.DocDate Desc, {0}.GenericDoc.DocNo Desc");
                }
                else if (xInvReqBase is CInvReqOut &&
                         ((CSystem.ExistType("Solvorio.Contract.CContract")) ||
                          (AppConfig.Instance().UseContract)))
                {
                }

                // The array is sized to the row count, and the loop fills it through refDocIndex.
                var vRefDocs = new ViewModel[lstrefdocs.Count];
                var refDocIndex = 0;
                // Each row is cast to Object[]. Convert.ToInt32 turns a null ID or DocNo into 0,
                // and Convert.ToString turns a null date into "".
                foreach (Object[] s in lstrefdocs)
                {
                    // The date and number are read once so they can be put into the display title.
                    // For example, DocNo 15 and date 1402/05/01 give a title built from 15 and
                    // that date.
                    var docDate = Convert.ToString(s[1]);
                    var docNo = Convert.ToInt32(s[2]);
                    var vNodeRefDoc = new ViewModel()
                    {
                        {"ID", Convert.ToInt32(s[0])},
                        {"DocDate",  Convert.ToString(s[1])},
                        {"DocNo", Convert.ToInt32(s[2])},
                        {"DocTypeTitle",  $"درخواست شماره  {docNo} - تاريخ  {docDate}" },
                        {"Comments ",  Convert.ToString(s.GetValue(3))}
                    };
                    // refDocIndex advances once per row, so every slot of vRefDocs is filled by
                    // the end of the loop.
                    vRefDocs[refDocIndex] = vNodeRefDoc;
                    refDocIndex += 1;
                }
                // The list is stored under "RefDocs", beside the single "RefDoc" sub-view built
                // above.
                vNodeSelf["RefDocs"] = vRefDocs;
            }

            return vNodeSelf;
        }

        /// <summary>
        /// Runs the synchronous GetList on a thread-pool thread through a started Task and awaits
        /// it. Kinds come ordered by InvDocType, then by Name.
        /// </summary>
        public async Task<IList<CInvDocKind>> GetInvDocKinds(string cnd = "")
        {
            cnd = Condition.Merge(cnd, new object[] {});
            var task = new Task<IList<CInvDocKind>>(
                () => CInvDocKind.GetList<CInvDocKind>( 
                    "order by {0}.InvDocType, {0}.Name", false));
            task.Start();
            return await task;
        }

        /// <summary>
        /// A type of 0 or less returns every kind ordered by type and then name. Any positive type
        /// returns only the kinds of that type.
        /// </summary>
        public Task<IList<CInvDocKind>> GetInvDocKindItemList(EInvDocType xInvDocType)
        {
            if (xInvDocType <= 0)
                return CInvDocKind.GetListAsync<CInvDocKind>(" order by {0}.InvDocType,{0}.Name");
            return CInvDocKind.GetListAsync(xInvDocType);
        }

        /// <summary>
        /// Loads the kind for xInvDocKindID first and passes it, with the type and the new flag, to
        /// CInvDoc.GetInvDocKindList, which builds the rows.
        /// </summary>
        public async Task<IList<object[]>> GetListInvDocKind(EInvDocType xInvDocType, int xInvDocKindID,
            bool xPricedDoc, bool xIsNew)
        {
            var invdocKind = await CInvDoc.GetAsync<CInvDocKind>(xInvDocKindID);
            return CInvDoc.GetInvDocKindList(xInvDocType, xIsNew, invdocKind);
        }

        /// <summary>
        /// Returns the side view, not the whole collection. Reset runs before BuildControls, and
        /// filter values are applied to the built controls only when some are given.
        /// </summary>
        public IFormFieldContainer GetInvDocKindList(ViewModel xFiltersValue = null)
        {
            var fields = new FormFieldCollection();

            var invDocKindSideView = fields.AddInvDocKindSideView().Reset();
            invDocKindSideView.BuildControls();
            if (xFiltersValue != null)
                invDocKindSideView.SetValues(xFiltersValue);
            return invDocKindSideView;
        }

        public async Task<IList<object[]>> GetDirectGoodOutKinds()
        {
            // A null list gives null. Otherwise every element is cast to object[], and Cast throws
            // InvalidCastException for any element of another type.
            var list = CInvDocKind.GetDirectGoodOutKinds();
            return list?.Cast<object[]>()?.ToList();
        }

        public async Task<CInvDocKind> GetInvDocKind(int xID = 0)
        {
            // ID 0 stands for a new kind: an unsaved CInvDocKind of type In. Any other ID is
            // loaded with GetXAsync.
            return xID == 0 ? CInvDocKind.New(EInvDocType.In) : await CInvDocKind.GetXAsync<CInvDocKind>(xID);
        }


        /// <summary>
        /// A null kind is neither saved nor an error, and the call returns null. A failed save is
        /// rethrown as a new Exception whose message starts with a fixed prefix followed by the
        /// original message, with the original kept as InnerException.
        /// </summary>
        public async Task<CInvDocKind> SaveInvDocKind(CInvDocKind xInvDocKind)
        {
            try
            {
                xInvDocKind?.Save();
                return xInvDocKind;
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در ذخیره‌سازی نوع سند انبار: " + ex.Message, ex);
            }
        }
        /// <summary>
        /// Runs synchronously despite async. The returned count comes straight from the kind's
        /// SetInvDocsAccounts.
        /// </summary>
        public async Task<int> SetInvDocsAccounts(CInvDocKind xInvDocKind)
        {
            return xInvDocKind.SetInvDocsAccounts();
        }

        /// <summary>
        /// The kinds must match on type, activity, supply and pricing effects, SubSb,
        /// reference-document and ledger flags, both accounts and the set of reference business
        /// types. HasExpiredGood is not compared. The surviving kind takes xSelectedName as its
        /// name.
        /// </summary>
        public async Task<CInvDocKind> MergeInvDocKind(int xFirstInvDocKindID, int xSecondInvDocKindID,
            string xSelectedName)
        {
            var task = new Task<CInvDocKind>(
                () =>
                {
                    CInvDocKind invDocKind = null;
                    // An empty name returns null before any session is opened or any document is
                    // changed.
                    if (xSelectedName.Empty()) return null;
                    // Sorting the two IDs lets the update below always point documents at the
                    // lower ID, whichever order the caller used.
                    var maxID = Math.Max(xFirstInvDocKindID, xSecondInvDocKindID);
                    var minID = Math.Min(xFirstInvDocKindID, xSecondInvDocKindID);
                    // The session lives until the lambda ends, and the delete, rename and commit
                    // below all run through it.
                    using var dbSession = new DBSession();
                    // Runs before the two kinds are loaded and compared, so every later exit (a
                    // missing kind returning null, or the mismatch exception) happens after this
                    // bulk update has been issued on the session; only the Commit below finalises
                    // the work, and any other exit rolls it back as the session is disposed.
                    dbSession.Session.CreateQuery("Update CInvDoc set InvDocKind.ID= " + minID.ToString() +
                                                  " where InvDocKind.ID = " + maxID.ToString()).ExecuteUpdate();
                    // minInvDocKind holds the first argument's kind and maxInvDocKind the
                    // second's, whichever ID is lower.
                    var minInvDocKind = CInvDocKind.Get<CInvDocKind>(xFirstInvDocKindID);
                    var maxInvDocKind = CInvDocKind.Get<CInvDocKind>(xSecondInvDocKindID);
                    if (minInvDocKind == null || maxInvDocKind == null)
                        return invDocKind;
                    // check is true when any listed property differs. RefBizTypes are sorted
                    // before SequenceEqual, so their order does not matter, but their counts and
                    // duplicates do. The accounts are compared with ==.
                    var check =
                        ((!minInvDocKind.InvDocType.Equals(maxInvDocKind.InvDocType)) ||
                         !minInvDocKind.IsActive.Equals(maxInvDocKind.IsActive) ||
                         !minInvDocKind.EffectInSupply.Equals(maxInvDocKind.EffectInSupply) ||
                         !minInvDocKind.EffectInPricing.Equals(maxInvDocKind.EffectInPricing) ||
                         !minInvDocKind.HasSubSb.Equals(maxInvDocKind.HasSubSb) ||
                         !minInvDocKind.HasRefDoc.Equals(maxInvDocKind.HasRefDoc) ||
                         !minInvDocKind.GenerateGenLd.Equals(maxInvDocKind.GenerateGenLd) ||
                         !(minInvDocKind.CreditAccount == maxInvDocKind.CreditAccount) ||
                         !(minInvDocKind.DebitAccount == maxInvDocKind.DebitAccount) ||
                         !minInvDocKind.RefBizTypes.OrderByDescending(a => a)
                             .SequenceEqual(maxInvDocKind.RefBizTypes.OrderByDescending(a => a)));

                    if (check)
                        throw new Exception("مشخصات نوع رسيد و حواله ها متفاوت است");
                    // The kind with the higher ID is deleted. For example, with IDs 9 then 4, the
                    // first kind (9) is deleted and 4 survives. With 4 then 9, the else branch
                    // deletes 9. In both cases the survivor is the kind the documents were moved
                    // to.
                    if (minInvDocKind.ID == maxID)
                    {
                        minInvDocKind.Delete(dbSession);
                        // The survivor is saved only when its name actually changes, which avoids
                        // an update with nothing in it.
                        if (!maxInvDocKind.Name.Equals(xSelectedName))
                        {
                            maxInvDocKind.Name = xSelectedName;
                            dbSession.Save(maxInvDocKind);
                        }
                        invDocKind = maxInvDocKind;
                    }
                    else
                    {
                        maxInvDocKind.Delete(dbSession);
                        if (!minInvDocKind.Name.Equals(xSelectedName))
                        {
                            minInvDocKind.Name = xSelectedName;
                            dbSession.Save(minInvDocKind);
                        }
                        invDocKind = minInvDocKind;
                    }
                    // This is the only commit. Every return or throw before it leaves the session
                    // uncommitted.
                    dbSession.Commit();
                    return invDocKind;
                }
            );
            task.Start();
            return await task;
        }

        /// <summary>
        /// Returns false when no kind has this ID, and true once the delete has been awaited.
        /// </summary>
        public async Task<bool> DeleteInvDocKind(int xID)
        {
            var invDocKind = await CInvDocKind.GetAsync<CInvDocKind>(xID);
            if (invDocKind == null)
                return false;
            await invDocKind?.DeleteAsync();
            return true;
        }

        /// <summary>
        /// Overwrites the name, the flags and the two account codes on the passed instance and
        /// returns that same instance. Nothing is saved here, so the caller must call
        /// SaveInvDocKind to store the changes.
        /// </summary>
        public async Task<CInvDocKind> ConvertViewModelToInvDocKind(
            CInvDocKind xInvDocKind, ViewModel xModel)
        {

            xInvDocKind.Name = xModel.GetString(nameof(xInvDocKind.Name));
            xInvDocKind.EffectInSupply = xModel.GetBoolean(nameof(xInvDocKind.EffectInSupply));
            xInvDocKind.EffectInPricing = xModel.GetBoolean(nameof(xInvDocKind.EffectInPricing));
            xInvDocKind.HasSubSb = xModel.GetBoolean(nameof(xInvDocKind.HasSubSb));
            xInvDocKind.HasRefDoc = xModel.GetBoolean(nameof(xInvDocKind.HasRefDoc));
            xInvDocKind.GenerateGenLd = xModel.GetBoolean(nameof(xInvDocKind.GenerateGenLd));
            xInvDocKind.HasExpiredGood = xModel.GetBoolean(nameof(xInvDocKind.HasExpiredGood));

            // The accounts are taken by their codes (CreditAccountCode/DebitAccountCode look them up in the chart).
            // The older form of this method also set treasuries and centre initializers (CTreasury,
            // InitializerFromRoot), which no part's kind holds.
            var creditCode = xModel.GetViewModel(nameof(xInvDocKind.CreditAccount))?.GetString("Code");
            // An empty code gives account code 0. A numeric string such as "1101" gives 1101. A
            // code that is not numeric makes Convert.ToInt64 throw FormatException.
            xInvDocKind.CreditAccountCode = creditCode.Empty() ? 0 : Convert.ToInt64(creditCode);
            var debitCode = xModel.GetViewModel(nameof(xInvDocKind.DebitAccount))?.GetString("Code");
            xInvDocKind.DebitAccountCode = debitCode.Empty() ? 0 : Convert.ToInt64(debitCode);

            return xInvDocKind;
        }

        /// <summary>
        /// With xGetx and an ID above 0, the kind is loaded again through GetX before being mapped.
        /// A null kind still gives a view: ID 0, Name "", type In.
        /// </summary>
        public ViewModel ConvertInvDocKindToViewModel(CInvDocKind xInvDocKind, bool xSetInvDocsAccounts = false,
            bool xIsList = false, bool xGetx = false)
        {
            if (xGetx && xInvDocKind?.ID > 0)
                xInvDocKind = CPersistable.GetX<CInvDocKind>(xInvDocKind.ID);
            var ret = new ViewModel
            {
                { "ID", xInvDocKind?.ID ?? 0 },
                { "IsIdle", xInvDocKind?.IsIdle ?? false },
                { "ObjVer", xInvDocKind?.ObjVer ?? 0 },
                { nameof(CInvDocKind.Name), xInvDocKind?.Name ?? "" },
                { nameof(CInvDocKind.InvDocType), xInvDocKind?.InvDocType ?? EInvDocType.In },
                { nameof(CInvDocKind.InvDocTypeTitle), xInvDocKind?.InvDocTypeTitle ?? "" },
            };
            // List rows and null kinds get only the six header keys. The flags and accounts are
            // added only for a full view of an existing kind.
            if (xIsList || xInvDocKind == null)
                return ret;
            ret.Add(nameof(xInvDocKind.EffectInSupply), xInvDocKind.EffectInSupply);
            ret.Add(nameof(xInvDocKind.EffectInPricing), xInvDocKind.EffectInPricing);
            ret.Add(nameof(xInvDocKind.HasSubSb), xInvDocKind.HasSubSb);
            ret.Add(nameof(xInvDocKind.HasRefDoc), xInvDocKind.HasRefDoc);
            ret.Add(nameof(xInvDocKind.GenerateGenLd), xInvDocKind.GenerateGenLd);
            ret.Add(nameof(xInvDocKind.HasExpiredGood), xInvDocKind.HasExpiredGood);
            // The accounts in the nested shape that ConvertViewModelToInvDocKind reads back.
            ViewModel account(CAccount a) => new ViewModel
            {
                { "ID", a?.ID ?? 0 }, { "Code", $"{a?.Code}" }, { "Name", a?.Name ?? "" },
            };
            // A missing account still gets a sub-view, with ID 0 and empty Code and Name.
            // ConvertViewModelToInvDocKind reads that empty Code as account code 0.
            ret.Add(nameof(xInvDocKind.DebitAccount), account(xInvDocKind.DebitAccount));
            ret.Add(nameof(xInvDocKind.CreditAccount), account(xInvDocKind.CreditAccount));
            // The documents of this kind take its accounts again, as SetInvDocsAccounts does.
            if (xSetInvDocsAccounts)
                ret.Add("InvDocsCount", xInvDocKind.SetInvDocsAccounts());
            // The "InvDocsCount" key exists only when xSetInvDocsAccounts was set, so callers must
            // not expect it otherwise.
            return ret;
        }
    }
}
