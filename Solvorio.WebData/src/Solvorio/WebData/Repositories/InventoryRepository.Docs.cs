/*
 * Turns inventory document data into screen models and runs batch operations on inventory
 * documents. Proxy rows become flat ViewModel dictionaries. Reference business types and
 * reference-document lists are read through CInvDocKind and CGoodMgr to fill pick lists, and the
 * side-view filter form comes from FormFieldCollection. ChangeStatusDocs and ChangeStatusInvDoc
 * move documents between draft and confirmed quantity or price states. SaveConvertToInvDocs and
 * SaveClosingDocs build a paired receipt and issue from the current stock's supply items and save
 * both in one database session, refusing to run, as ChangeStatusDocs does, while that stock is in
 * adjustment.
 */
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Resource;
using Newtonsoft.Json;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Solvorio.Common.FormField;

namespace Solvorio.WebData.Repositories
{
    public partial class InventoryRepository : IInventoryRepository
    {
        #region ConvertInvDocProxyToViewModel
        /// <summary>
        /// Flattens one document proxy into a key/value ViewModel, choosing the header layout or,
        /// when xIsDetail is true, the line layout. The detail layout adds the Item* fields (row
        /// number, good, input quantity, amount, description, both account names, item sub code)
        /// and leaves out Comments and QtyComments. Every other key appears in both layouts. A null
        /// proxy is allowed: each value falls back to 0, an empty string or false, except ID, which
        /// has no fallback and stays null.
        /// </summary>
        public ViewModel ConvertInvDocProxyToViewModel(InvDocProxy xInvDoc, bool xIsDetail = false)
        {
            ViewModel result = new ViewModel();
            // The header layout is used for document lists, where one row stands for a whole
            // document.
            if (!xIsDetail)
            {
                //headers
                result = new ViewModel
                {
                    { "DocNo", xInvDoc?.DocNo ?? 0 },
                    { "DocDate", xInvDoc?.DocDate ?? "" },
                    { "Comments", xInvDoc?.Comments ?? "" },
                    { "QtyComments", xInvDoc?.QtyComments ?? "" },
                    { "SubSbCodeName", xInvDoc?.SubSbCodeName ?? "" },
                    { "CenterCodeName", xInvDoc?.CenterCodeName ?? "" },
                    { "ProjectCodeName", xInvDoc?.ProjectCodeName ?? "" },
                    { "PlaceCodeName", xInvDoc?.PlaceCodeName ?? "" },
                    { "InvDocType", xInvDoc?.InvDocType ?? 0 },

                    { "ID", xInvDoc?.ID },
                    { "InvDocStatusTitle", xInvDoc?.InvDocStatusTitle ?? "" },
                    { "DocStatus", xInvDoc?.DocStatus ?? 0 },
                    { "DocStatusTitle", xInvDoc?.DocStatusTitle ?? "" },
                    { "RefDocNo", xInvDoc?.RefDocNo ?? 0 },
                    { "DocKindTitle", xInvDoc?.DocKindTitle ?? "" },
                    { "DocKind", xInvDoc?.DocKind ?? 0 },
                    { "InvDocKindID", xInvDoc?.InvDocKindID ?? 0 },
                    { "InvDocKindTitle", xInvDoc?.InvDocKindTitle ?? "" },
                    { "QtyStatus", xInvDoc?.QtyStatus ?? 0 },
                    { "Amount", xInvDoc?.Amount ?? 0 },
                    { "TotalQty", xInvDoc?.TotalQty ?? 0 },
                    { "AttachmentCount", xInvDoc?.AttachmentCount ?? 0 },
                    { "IsSystemObj", xInvDoc?.IsSystemObj ?? false }
                };
            }
            else
            {
                //details
                result = new ViewModel
                {
                    { "DocNo", xInvDoc?.DocNo ?? 0 },
                    { "DocDate", xInvDoc?.DocDate ?? "" },

                    { "ItemRowNo", xInvDoc?.ItemRowNo ?? 0 },
                    { "ItemGoodName", xInvDoc?.ItemGoodName ?? "" },
                    { "ItemInputQty", xInvDoc?.ItemInputQty ?? 0 },
                    { "ItemAmount", xInvDoc?.ItemAmount ?? 0 },
                    { "ItemDsc", xInvDoc?.ItemDsc ?? "" },
                    { "SubSbCodeName", xInvDoc?.SubSbCodeName ?? "" },
                    { "ItemAccountCodeName", xInvDoc?.ItemAccountCodeName ?? "" },
                    { "ItemAccount2CodeName", xInvDoc?.ItemAccount2CodeName ?? "" },
                    { "ItemSubSbCodeName", xInvDoc?.ItemSubSbCodeName ?? "" },
                    { "CenterCodeName", xInvDoc?.CenterCodeName ?? "" },
                    { "ProjectCodeName", xInvDoc?.ProjectCodeName ?? "" },
                    { "PlaceCodeName", xInvDoc?.PlaceCodeName ?? "" },
                    { "InvDocType", xInvDoc?.InvDocType ?? 0 },

                    { "ID", xInvDoc?.ID },
                    { "InvDocStatusTitle", xInvDoc?.InvDocStatusTitle ?? "" },
                    { "DocStatus", xInvDoc?.DocStatus ?? 0 },
                    { "DocStatusTitle", xInvDoc?.DocStatusTitle ?? "" },
                    { "RefDocNo", xInvDoc?.RefDocNo ?? 0 },
                    { "DocKindTitle", xInvDoc?.DocKindTitle ?? "" },
                    { "DocKind", xInvDoc?.DocKind ?? 0 },
                    { "InvDocKindID", xInvDoc?.InvDocKindID ?? 0 },
                    { "InvDocKindTitle", xInvDoc?.InvDocKindTitle ?? "" },
                    { "QtyStatus", xInvDoc?.QtyStatus ?? 0 },
                    { "Amount", xInvDoc?.Amount ?? 0 },
                    { "TotalQty", xInvDoc?.TotalQty ?? 0 },
                    { "AttachmentCount", xInvDoc?.AttachmentCount ?? 0 },
                    { "IsSystemObj", xInvDoc?.IsSystemObj ?? false }
                };
            }
            return result;
        }

        /// <summary>
        /// Builds the edit-screen model for a document: CreateLineView's, the form over today's document (its
        /// reference, kind, stock and lines). An older form of this method, over three references (RefBizDoc, RefDoc2,
        /// RefDoc3) and their reference types, which no part's document holds, is not kept.
        /// </summary>
        public async Task<ViewModel> ConvertInvDocToViewModel(CInvDoc xInvDoc, bool xGetRefDocs = false, bool xPricedDoc = false, bool xIsNew = false)
            => await CreateLineView(xInvDoc, xGetRefDocs, xPricedDoc, xIsNew);
        #endregion

        #region ConvertViewModelToInvDoc
        /// <summary>
        /// Merges the posted screen model into xInvDoc: SaveInvDocFromJsonAsync's, over today's document (header,
        /// references, lines matched by ID). An older form of this method, over asset-book lines and three
        /// references (CInvAssetBook, RefBizDoc, RefDoc2, RefDoc3), classes no part holds, is not kept.
        /// </summary>
        public async Task<CInvDoc> ConvertViewModelToInvDoc(CInvDoc xInvDoc, ViewModel xModel, EInvDocType xInvDocType = EInvDocType.GoodIn, bool xPricedDoc = false
            )
            => await SaveInvDocFromJsonAsync(xInvDocType, xInvDoc, xModel, xPricedDoc);
        #endregion

        #region GetListInvDocRefBizType
        /// <summary>
        /// Lists the reference business types allowed by a document kind, for the reference-type
        /// pick list. Only xInvDocKindID is used to look up the kind. The result is an empty list
        /// when the kind is not found or has no reference document.
        /// </summary>
        public async Task<IList<TextValue>> GetListInvDocRefBizType(EInvDocType xInvDocType, int xInvDocKindID, bool xPricedDoc)
        {
            CInvDocKind kind = await CPersistable.GetAsync<CInvDocKind>(xInvDocKindID);
            List<TextValue> refBizTypes = new List<TextValue>();

            if (kind != null && kind.HasRefDoc)
            {
                // Inside this branch kind is known to be non-null with HasRefDoc set, so the list
                // always comes from Get2ItemsRefBizTypes(false).
                List<TextValue> refBizTypesItems = (kind == null ? new List<TextValue>() : kind.Get2ItemsRefBizTypes(false));
                // With kind and HasRefDoc already confirmed, this condition holds only when the
                // list is empty. A kind that allows a reference but defines no types therefore
                // returns exactly one blank ("", "") entry.
                if (!(refBizTypesItems.Count != 0 && kind != null && kind.HasRefDoc))
                {
                    refBizTypesItems.Insert(0, new TextValue("", ""));
                }

                refBizTypes = refBizTypesItems;
            }
            return refBizTypes;
        }

        #endregion

        #region GetListInvDocRefDocs


        /// <summary>
        /// Loads the documents of the chosen reference business type as pick-list rows, each with
        /// ID, DocDate, DocNo, a display title and a comment line. The method returns null when no
        /// type is chosen, when "-1" is chosen, or when the query yields no array.
        /// </summary>
        public async Task<IList<ViewModel>?> GetListInvDocRefDocs(EInvDocType xInvDocType, int xInvDocKindID, bool xPricedDoc, string xRefBizTypeSelectedValue, int xInvDocID)
        {
            if (CalrenorOther.Empty(xRefBizTypeSelectedValue) || xRefBizTypeSelectedValue == "-1") return null;

            // The loaded document is needed only for its StockID, which filters request-type
            // references to the same stock.
            CInvDoc invDoc = await GetInvDoc(xInvDocType, xInvDocID);
            CInvDocKind kind = CPersistable.Get<CInvDocKind>(typeof(CInvDocKind), xInvDocID);

            // Only the goods receipt, goods issue and the two request types carry a stock. For the
            // other types, a literal empty string stands in the fifth column, so every row keeps
            // the same five columns.
            string stockCol = (Convert.ToString(xRefBizTypeSelectedValue) == "GoodIn" || Convert.ToString(xRefBizTypeSelectedValue) == "GoodOut" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqIn" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqOut") ? "{0}.Stock.Code" : "''";
            // For InvReqIn and InvReqOut, the reference list is limited to documents of the loaded
            // document's stock. Other types get no condition and list documents from every stock.
            string stockCnd = (Convert.ToString(xRefBizTypeSelectedValue) == "InvReqIn" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqOut") ? "{0}.Stock = " + invDoc.StockID?.ToString() : "";

            // Columns and condition are written with a {0} placeholder that is passed unchanged to
            // GetDocList2Array. Rows come back ordered by document date, then document number.
            var arr = CGoodMgr.Instance().GetDocList2Array(Convert.ToString(xRefBizTypeSelectedValue), "{0}.ID, {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo, {0}.GenericDoc.Comments, " + stockCol, stockCnd + " Order By {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo");

            if (arr == null) return null;

            List<ViewModel> list = new List<ViewModel>();

            // Each row holds ID, date, number, comments and stock code at indexes 0 to 4, in the
            // order of the column list above.
            foreach (object[] a in arr)
            {
                string docDate = Convert.ToString(a[1]);
                int docNo = Convert.ToInt32(a[2]);
                string stockName = Convert.ToString(a[4]);
                // A non-empty stock code gets a translated prefix, so a row of a type without a
                // stock shows no stock text at all.
                if (!CalrenorOther.Empty(stockName)) stockName = "انبار ".Translate() + stockName;

                // The title is a translated number prefix, the number, a translated date separator
                // and the date. " - " and the stock label are added only when there is a stock. In
                // Comments, " - " appears only when both the stock label and the comment text are
                // non-empty. For example, no stock and comment "x" gives just "x", and stock label
                // "S" with no comment gives just "S".
                ViewModel subList = new ViewModel
                        {
                            { "ID", a[0] },
                            { "DocDate", a[1] },
                            { "DocNo", a[2] },
                            { "DocKindTitle", "شماره ".Translate() + docNo.ToString() + " - تاريخ ".Translate() 
                                + docDate + (!CalrenorOther.Empty(stockName)? " - ": "") + stockName },
                            { "Comments", stockName + ((CalrenorOther.Empty(stockName) || CalrenorOther.Empty(Convert.ToString(a.GetValue(3)))) ? "" : " - ") + Convert.ToString(a.GetValue(3)) }
                        };
                list.Add(subList);
            }

            return list;
        }

        /// <summary>
        /// Builds the same pick-list rows as the overload above from an already loaded document,
        /// taking the stock filter from xInvDoc.StockID. This overload returns null only for an
        /// empty type value, and it has no separate "-1" case.
        /// </summary>
        public async Task<IList<ViewModel>?> GetListInvDocRefDocs(CInvDoc xInvDoc, bool xPricedDoc, string xRefBizTypeSelectedValue)
        {
            if (CalrenorOther.Empty(xRefBizTypeSelectedValue)) return null;

            string stockCol = (Convert.ToString(xRefBizTypeSelectedValue) == "GoodIn" || Convert.ToString(xRefBizTypeSelectedValue) == "GoodOut" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqIn" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqOut") ? "{0}.Stock.Code" : "''";
            string stockCnd = (Convert.ToString(xRefBizTypeSelectedValue) == "InvReqIn" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqOut") ? "{0}.Stock = " + xInvDoc.StockID?.ToString() : "";

            var arr = CGoodMgr.Instance().GetDocList2Array(Convert.ToString(xRefBizTypeSelectedValue), "{0}.ID, {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo, {0}.GenericDoc.Comments, " + stockCol, stockCnd + " Order By {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo");

            List<ViewModel> list = new List<ViewModel>();

            // Rows are read by the same index layout, 0 to 4, as in the overload above.
            foreach (object[] a in arr)
            {
                string docDate = Convert.ToString(a[1]);
                int docNo = Convert.ToInt32(a[2]);
                string stockName = Convert.ToString(a[4]);
                if (!CalrenorOther.Empty(stockName)) stockName = "انبار ".Translate() + stockName;
                ViewModel subList = new ViewModel
                        {
                            { "ID", a[0] },
                            { "DocDate", a[1] },
                            { "DocNo", a[2] },
                            { "DocKindTitle", "شماره ".Translate() + docNo.ToString() + " - تاريخ ".Translate() 
                                + docDate + (!CalrenorOther.Empty(stockName) ? " - " : "") + stockName},
                            { "Comments", stockName+ ((CalrenorOther.Empty(stockName) || CalrenorOther.Empty(Convert.ToString(a.GetValue(3))))? "" :" - " ) + Convert.ToString(a.GetValue(3))}
                        };
                list.Add(subList);
            }

            return list;
        }

        #endregion

        #region GetInvDocs

        /// <summary>
        /// Builds the filter side view for the document list of one document type, priced or not.
        /// Controls are built before SetValues, so the posted filter values find their controls.
        /// Without xFiltersValue, the container keeps the state left by Reset.
        /// </summary>
        public IFormFieldContainer GetInvDocs(EInvDocType xInvDocType, bool xPriced, ViewModel xFiltersValue = null)
        {
            FormFieldCollection form = new FormFieldCollection();
            IFormFieldContainer container = form.AddInvDocSideView(xInvDocType, xPriced).Reset();
            container.BuildControls();
            if(xFiltersValue != null)
                container.SetValues(xFiltersValue);
            return container;
        }

        #endregion

        #region

        /// <summary>
        /// Moves each listed document to a new state and returns how many changed, with an empty
        /// message. In priced mode, a target of Confirmed calls DownToDraftAsync and any other
        /// target calls UpToConfirmAsync. In quantity mode, Draft calls DownToQtyDraftAsync and any
        /// other target calls UpToQtyConfirmAsync. The first failure stops the loop with an
        /// exception naming that document. Documents handled before it are not reverted here, so a
        /// returned count always equals xIDs.Length, which is 0 for an empty array.
        /// </summary>
        public async Task<Tuple<int, string>> ChangeStatusDocs(int[] xIDs, EDocStatus xToStatus, EQtyStatus xToQtyStatus, 
            bool xPricedDoc = false, bool xUseSessionForLoad = false, IUser xCurrentUser = null)
        {

            // The whole batch is refused up front while the current stock is in adjustment, before
            // any document is loaded.
            if (CInventoryMgr.Instance().CurrentStock.InAdjust)
            {
                throw new Exception("انبار جاري در حال انبارگرداني است".Translate());
            }

            int count = 0;
            for (int i = 0; i < xIDs.Length; i++)
            {
                // Each document is loaded and changed one at a time. A failure in the middle
                // leaves the earlier ones already moved.
                CInvDoc invDoc = await CPersistable.GetXAsync<CInvDoc>(xIDs[i]);
                if (xPricedDoc)
                {
                    if (xToQtyStatus == EQtyStatus.Confirmed)
                    {
                        try
                        {
                            await invDoc.DownToDraftAsync();
                            count++;
                        }
                        catch (Exception ex)
                        {
                            // The rethrown message joins a translated prefix, the document
                            // description, a translated suffix and the original message. The
                            // original exception is not attached as an inner exception.
                            throw new Exception(ResourceMgr.Instance().GetString("وضعيت") + " " + invDoc.DocDescription + " " + ResourceMgr.Instance().GetString("قابل تغيير نيست") + " " + ex.Message);
                        }
                    }
                    else
                    {
                        try
                        {
                            await invDoc.UpToConfirmAsync(false);
                            count++;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(ResourceMgr.Instance().GetString("وضعيت") + " " + invDoc.DocDescription + " " + ResourceMgr.Instance().GetString("قابل تغيير نيست") + " " + ex.Message);
                        }
                    }

                }
                else
                {
                    if (xToQtyStatus == EQtyStatus.Draft)
                    {
                        try
                        {
                            await invDoc.DownToQtyDraftAsync();
                            count++;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(ResourceMgr.Instance().GetString("وضعيت") + " " + invDoc.DocDescription + " " + ResourceMgr.Instance().GetString("قابل تغيير نيست") + " " + ex.Message);
                        }
                    }
                    else
                    {
                        try
                        {
                            await invDoc.UpToQtyConfirmAsync(false);
                            count++;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(ResourceMgr.Instance().GetString("وضعيت") + " " + invDoc.DocDescription + " " + ResourceMgr.Instance().GetString("قابل تغيير نيست") + " " + ex.Message);
                        }
                    }
                }
            }

            return new Tuple<int, string>(count, "");
        }

        #endregion

        #region

        /// <summary>
        /// Builds one end-of-period receipt and one issue for the current stock from its supply
        /// items between FromDate and ToDate, then confirms and saves both. The work runs in a Task
        /// that is created and then started, which schedules it on the current task scheduler, and
        /// the call awaits it. An empty string is returned on success, and any failure surfaces as
        /// an exception.
        /// </summary>
        public async Task<string> SaveConvertToInvDocs(ViewModel model)
        {

            Task<string> tsk = new Task<string>(() =>
            {
                string fromDate = $"{model["FromDate"]}".CalrenorPersianCharNormalization();
                string toDate = $"{model["ToDate"]}".CalrenorPersianCharNormalization();

                string goodInDate = $"{model["GoodInDate"]}".CalrenorPersianCharNormalization();
                string goodOutDate = $"{model["GoodOutDate"]}".CalrenorPersianCharNormalization();

                // An empty AsPrc means no amounts. Otherwise it must be an integer string, where
                // "0" is false and any other number is true. Non-numeric text makes
                // Convert.ToInt32 throw.
                bool asPrice = !CalrenorOther.Empty($"{model["AsPrc"]}") && Convert.ToBoolean(Convert.ToInt32($"{model["AsPrc"]}"));
                string comments = $"{model["Comments"]}";

                // An empty kind ID becomes 0 before the kind lookup.
                int goodInKindID = CalrenorOther.Empty($"{model["GoodInInvDocKindID"]}") ? 0 : Convert.ToInt32($"{model["GoodInInvDocKindID"]}");
                CInvDocKind goodInKind = CPersistable.Get<CInvDocKind>(goodInKindID);

                int goodOutKindID = CalrenorOther.Empty($"{model["GoodOutInvDocKindID"]}") ? 0 : Convert.ToInt32($"{model["GoodOutInvDocKindID"]}");
                CInvDocKind goodOutKind = CPersistable.Get<CInvDocKind>(goodOutKindID);

                CStock stock = CInventoryMgr.Instance().CurrentStock;

                if (stock == null)
                {
                    throw new Exception("انبار جاري نامشخص است".Translate());
                }

                if (stock.InAdjust)
                {
                    throw new Exception("انبار جاري در حال انبار گرداني است".Translate());
                }

                else if (stock.ExistDraftInvDoc(toDate))
                {
                    throw new Exception("ابتدا بايد رسيد ها و حواله هاي قبل از تاريخ مورد نظر به تاييد برسند".Translate());
                }

                // These are the supply items of the stock for the period. Each item's SystemCount
                // and Amount drive the lines built below.
                BindingSet<CInvAdjustItem> items = CInvAdjust.GetSupplyItems(stock, fromDate, toDate, false);

                CInvDoc goodIn = CInvDoc.New(EInvDocType.GoodIn, stock, goodInDate,false);
                CInvDoc goodOut = CInvDoc.New(EInvDocType.GoodOut, stock, goodOutDate,false);

                // DocDate is assigned again after New, which also received the date, so the two
                // documents keep the posted dates.
                goodIn.DocDate = goodInDate;
                goodOut.DocDate = goodOutDate;

                goodIn.InvDocKind = goodInKind;
                goodOut.InvDocKind = goodOutKind;

                // The quantity comment is a translated label, plus "-" and the posted comment when
                // one was given.
                goodIn.QtyComments = "رسيد پايان دوره".Translate() + (CalrenorOther.Empty(comments) ? "" : "-" + comments);
                goodOut.QtyComments = "حواله پايان دوره".Translate() + (CalrenorOther.Empty(comments) ? "" : "-" + comments);

                goodIn.Stock = stock;
                goodOut.Stock = stock;

                // Only items with a positive SystemCount produce lines, and each one produces a
                // matching pair. For example, SystemCount 12 with Amount 1500.6 and AsPrc "1"
                // gives an issue line and a receipt line, each with Qty 12, InputQty 12, the
                // good's unit, the item's batch and Amount 1501. Math.Round rounds halves to even,
                // so 2.5 becomes 2.
                foreach (CInvAdjustItem xItm in items)
                {
                    if (xItm.SystemCount > 0)
                    {
                        CInvDocItem itm = goodOut.NewItem();
                        itm.Good = xItm.Good;
                        itm.Qty = xItm.SystemCount;
                        itm.InputQty = itm.Qty;
                        itm.Unit = itm.Good.Unit;
                        itm.Batch = xItm.Batch;
                        if (asPrice)
                            itm.Amount = Math.Round(xItm.Amount);
                        goodOut.Items.Add(itm);

                        itm = goodIn.NewItem();
                        itm.Good = xItm.Good;
                        itm.Qty = xItm.SystemCount;
                        itm.InputQty = itm.Qty;
                        itm.Unit = itm.Good.Unit;
                        itm.Batch = xItm.Batch;
                        if (asPrice)
                            itm.Amount = Math.Round(xItm.Amount);
                        goodIn.Items.Add(itm);
                    }
                }

                // Both documents share this one session, and nothing is committed until both have
                // been handled. A document with no lines is skipped. When both are empty, Commit
                // runs with nothing saved.
                DBSession xDbs = new DBSession(false, true);
                try
                {
                    if (goodIn.Items.Count > 0)
                    {
                        // Current-year validation is switched off before ValidateQty and
                        // UpToQtyConfirm run, so the posted receipt date is not held to the
                        // current year by them.
                        goodIn.IgnoreCurrentYearValidation = true;
                        goodIn.ValidateQty(xDbs, false);
                        goodIn.UpToQtyConfirm(xDbs);
                        goodIn.Save(xDbs);
                    }
                    if (goodOut.Items.Count > 0)
                    {
                        goodOut.IgnoreCurrentYearValidation = true;
                        goodOut.ValidateQty(xDbs, false);
                        // The issue is confirmed with an extra true argument that the receipt's
                        // confirmation does not get.
                        goodOut.UpToQtyConfirm(xDbs, true);
                        goodOut.Save(xDbs);
                    }
                    xDbs.Commit();
                }
                catch (Exception err)
                {
                    // On failure, the session is closed if still open, and only the message is
                    // passed on in a new exception. The original exception type and stack trace
                    // are not kept.
                    if (xDbs.Session.IsOpen)
                        xDbs.Close();
                    throw new Exception(err.Message);
                }

                return "";
            });
            tsk.Start();
            return await tsk;
        }

        /// <summary>
        /// Carries out the same steps as SaveConvertToInvDocs, on the same model keys and in the
        /// same order. It validates the current stock, pairs an issue and a receipt line for each
        /// supply item with positive SystemCount, and confirms and saves both documents in one
        /// committed session, on a started Task.
        /// </summary>
        public async Task<string> SaveClosingDocs(ViewModel model)
        {
            Task<string> tsk = new Task<string>(() =>
            {

                string fromDate = $"{model["FromDate"]}".CalrenorPersianCharNormalization();
                string toDate = $"{model["ToDate"]}".CalrenorPersianCharNormalization();

                string goodInDate = $"{model["GoodInDate"]}".CalrenorPersianCharNormalization();
                string goodOutDate = $"{model["GoodOutDate"]}".CalrenorPersianCharNormalization();

                // An empty AsPrc means no amounts. Otherwise "0" is false, any other integer is
                // true, and non-numeric text throws.
                bool asPrice = !CalrenorOther.Empty($"{model["AsPrc"]}") && Convert.ToBoolean(Convert.ToInt32($"{model["AsPrc"]}"));
                string comments = $"{model["Comments"]}";

                int goodInKindID = CalrenorOther.Empty($"{model["GoodInInvDocKindID"]}") ? 0 : Convert.ToInt32($"{model["GoodInInvDocKindID"]}");
                CInvDocKind goodInKind = CPersistable.Get<CInvDocKind>(goodInKindID);

                int goodOutKindID = CalrenorOther.Empty($"{model["GoodOutInvDocKindID"]}") ? 0 : Convert.ToInt32($"{model["GoodOutInvDocKindID"]}");
                CInvDocKind goodOutKind = CPersistable.Get<CInvDocKind>(goodOutKindID);

                CStock stock = CInventoryMgr.Instance().CurrentStock;

                if (stock == null)
                {
                    throw new Exception("انبار جاري نامشخص است".Translate());
                }

                if (stock.InAdjust)
                {
                    throw new Exception("انبار جاري در حال انبار گرداني است".Translate());
                }

                else if (stock.ExistDraftInvDoc(toDate))
                {
                    throw new Exception("ابتدا بايد رسيد ها و حواله هاي قبل از تاريخ مورد نظر به تاييد برسند".Translate());
                }

                BindingSet<CInvAdjustItem> items = CInvAdjust.GetSupplyItems(stock, fromDate, toDate, false);

                CInvDoc goodIn = CInvDoc.New(EInvDocType.GoodIn, stock, goodInDate, false);
                CInvDoc goodOut = CInvDoc.New(EInvDocType.GoodOut, stock, goodOutDate, false);

                goodIn.DocDate = goodInDate;
                goodOut.DocDate = goodOutDate;

                goodIn.InvDocKind = goodInKind;
                goodOut.InvDocKind = goodOutKind;

                goodIn.QtyComments = "رسيد پايان دوره".Translate() + (CalrenorOther.Empty(comments) ? "" : "-" + comments);
                goodOut.QtyComments = "حواله پايان دوره".Translate() + (CalrenorOther.Empty(comments) ? "" : "-" + comments);

                goodIn.Stock = stock;
                goodOut.Stock = stock;

                // Each item with a positive SystemCount adds the same quantity, unit, batch and,
                // when AsPrc is set, the half-to-even rounded amount to both the issue and the
                // receipt.
                foreach (CInvAdjustItem xItm in items)
                {
                    if (xItm.SystemCount > 0)
                    {
                        CInvDocItem itm = goodOut.NewItem();
                        itm.Good = xItm.Good;
                        itm.Qty = xItm.SystemCount;
                        itm.InputQty = itm.Qty;
                        itm.Unit = itm.Good.Unit;
                        itm.Batch = xItm.Batch;
                        if (asPrice)
                            itm.Amount = Math.Round(xItm.Amount);
                        goodOut.Items.Add(itm);

                        itm = goodIn.NewItem();
                        itm.Good = xItm.Good;
                        itm.Qty = xItm.SystemCount;
                        itm.InputQty = itm.Qty;
                        itm.Unit = itm.Good.Unit;
                        itm.Batch = xItm.Batch;
                        if (asPrice)
                            itm.Amount = Math.Round(xItm.Amount);
                        goodIn.Items.Add(itm);
                    }
                }

                // The receipt is confirmed and saved before the issue in the shared session, and a
                // single Commit covers both.
                DBSession xDbs = new DBSession(false, true);
                try
                {
                    if (goodIn.Items.Count > 0)
                    {
                        goodIn.IgnoreCurrentYearValidation = true;
                        goodIn.ValidateQty(xDbs, false);
                        goodIn.UpToQtyConfirm(xDbs);
                        goodIn.Save(xDbs);
                    }
                    if (goodOut.Items.Count > 0)
                    {
                        goodOut.IgnoreCurrentYearValidation = true;
                        goodOut.ValidateQty(xDbs, false);
                        goodOut.UpToQtyConfirm(xDbs, true);
                        goodOut.Save(xDbs);
                    }
                    xDbs.Commit();
                }
                catch (Exception err)
                {
                    // Only the message of the failure is rethrown, after the session is closed if
                    // it is still open.
                    if (xDbs.Session.IsOpen)
                        xDbs.Close();
                    throw new Exception(err.Message);
                }

                return "";
            });
            tsk.Start();
            return await tsk;
        }
        #endregion

        #region

        /// <summary>
        /// Applies a status change already written onto xInvDoc by the caller, inside the caller's
        /// session. OnChangeStatus is told the old DocStatus and the new one. The requested
        /// QtyStatus is then read, both statuses are reset to the old values, and the matching
        /// transition method is called from there. A QtyStatus that matches none of the branches
        /// leaves the statuses as the caller set them and calls no transition.
        /// </summary>
        public CInvDoc ChangeStatusInvDoc(bool xPricedDoc, CInvDoc xInvDoc, ISession xDbs,
            EDocStatus xOldDocStatus, EQtyStatus xOldQtyStatus)
        {
            // This runs first, while DocStatus still holds the new value, since the reset below
            // overwrites it.
            xInvDoc.OnChangeStatus(xDbs, xOldDocStatus, xInvDoc.DocStatus);
            if (!xPricedDoc)
            {
                if (xInvDoc.QtyStatus == EQtyStatus.Draft)
                {
                    // The statuses are reset before the transition, so the transition method,
                    // rather than the caller's assignment, sets the final state.
                    xInvDoc.DocStatus = xOldDocStatus;
                    xInvDoc.QtyStatus = xOldQtyStatus;

                    xInvDoc.DownToQtyDraft(xDbs);
                }
                else if (xInvDoc.QtyStatus == EQtyStatus.Confirmed)
                {
                    xInvDoc.DocStatus = xOldDocStatus;
                    xInvDoc.QtyStatus = xOldQtyStatus;

                    xInvDoc.UpToQtyConfirm(xDbs);

                    if (xInvDoc.InvDocType == EInvDocType.GoodOut)
                    {
                        // The IDs are joined with commas in line order and duplicates are kept.
                        // For example, lines for goods 5, 9 and 5 give "5,9,5".
                        string goodIDs = ""; //goodsId separate with ','
                        foreach (CInvDocItem oItm in xInvDoc.Items)
                            goodIDs += (goodIDs == "" ? "" : ",") + oItm.Good.ID.ToString();

                        // After a goods issue is confirmed in quantity mode, the good orders of
                        // its stock are checked for the issued goods. When any are found, a report
                        // titled with the issue's number, date and stock name is stored in
                        // ErrorReport.
                        var rptGoodOrderItems = CInventoryMgr.Instance().GetGoodOrders(xInvDoc.Stock, null, goodIDs, true);
                        if (rptGoodOrderItems.Count > 0)
                        {
                            ErrorReport = CInventoryMgr.Instance().RptGoodOrder(rptGoodOrderItems, "براي حواله شماره : ".Translate() + xInvDoc.DocNo.ToString() + 
                                " تاريخ : ".Translate()+ xInvDoc.DocDate + " انبار : ".Translate() + xInvDoc.StockName);
                        }
                    }
                }
            }
            else
            {
                // In priced mode, PriceConfirmed leads to UpToConfirm and Confirmed leads to
                // DownToDraft, each starting from the restored old statuses.
                if (xInvDoc.QtyStatus == EQtyStatus.PriceConfirmed)
                {
                    xInvDoc.DocStatus = xOldDocStatus;
                    xInvDoc.QtyStatus = xOldQtyStatus;

                    xInvDoc.UpToConfirm(xDbs);
                }
                else if (xInvDoc.QtyStatus == EQtyStatus.Confirmed)
                {
                    xInvDoc.DocStatus = xOldDocStatus;
                    xInvDoc.QtyStatus = xOldQtyStatus;

                    xInvDoc.DownToDraft(xDbs);
                }
            }

            return xInvDoc;
        }
        #endregion
    }
}
