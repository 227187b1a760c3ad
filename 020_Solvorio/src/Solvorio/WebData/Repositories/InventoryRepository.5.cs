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
        /// Builds a list-grid row from a proxy, with header columns or item-detail columns. A null
        /// proxy gives zeros and empty strings, except ID, which stays null.
        /// </summary>
        public ViewModel ConvertInvDocProxyToViewModel(InvDocProxy xInvDoc, bool xIsDetail = false)
        {
            ViewModel result = new ViewModel();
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
        /// Builds the edit-screen model for a document. A null document returns null. Header IDs
        /// use -1 for "none" so the screen can tell an unset choice from ID 0, and reference lists
        /// are filled only when xGetRefDocs is set.
        /// </summary>
        public async Task<ViewModel> ConvertInvDocToViewModel(CInvDoc xInvDoc, bool xGetRefDocs = false, bool xPricedDoc = false, bool xIsNew = false)
        {
            ViewModel result = null;
            if (xInvDoc != null)
            {
                result = new ViewModel()
                {
                    { "DocNo", xInvDoc.DocNo },
                    { "DocDate", xInvDoc.DocDate },
                    { "Comments", xInvDoc.Comments },
                    { "QtyComments", xInvDoc.QtyComments },
                    { "SubSbCodeName", xInvDoc.SubSbCodeName },
                    { "CenterCodeName", xInvDoc.CenterCodeName },
                    { "ProjectCodeName", xInvDoc.ProjectCodeName },
                    { "PlaceCodeName", xInvDoc.PlaceCodeName },
                    { "SubSbID", xInvDoc.SubSbID != 0 ? xInvDoc.SubSbID: -1 },
                    { "CenterID", xInvDoc.SubSbID != 0 ? xInvDoc.CenterID: -1 },
                    { "ProjectID", xInvDoc.SubSbID != 0 ? xInvDoc.ProjectID: -1 },
                    { "PlaceID", xInvDoc.SubSbID != 0 ? xInvDoc.PlaceID: -1 },
                    { "InvDocKindTitle", xInvDoc.InvDocKind != null ? xInvDoc.InvDocKind.Title: "" },
                    { "ID", xInvDoc.ID },
                    { "DocStatusTitle", xInvDoc.DocStatusTitle },
                    { "DocStatus", xInvDoc.DocStatus },
                    { "RefBizType", ""},
                    { "RefDocID", ""},
                    { "InvDocKindID", xInvDoc.InvDocKind != null ? xInvDoc.InvDocKind.ID: -1 },
                    { "InvDocStatusTitle", xInvDoc.InvDocStatusTitle },
                    { "QtyStatus", xInvDoc.QtyStatus },
                    { "RefDocType", xInvDoc.RefDocType == ERefDocType.Ref2On1? 0:1 },
                    { "Stock",  xInvDoc.Stock != null? xInvDoc.Stock.ID :0},
                    { "Amount", xInvDoc.Amount },
                    { "TotalQty", xInvDoc.TotalQty }
                };

                IList<TextValue> refBizTypes = null;
                IList<ViewModel> refDocs = null;
                bool refDocDissabled;
                if (xGetRefDocs)
                {
                    // Without a business reference, the allowed types and candidate documents are
                    // listed. The field is disabled when the list is empty, holds only the blank
                    // entry, or the kind has no reference document.
                    if (xInvDoc.RefBizDoc == null)
                    {
                        refBizTypes = await GetListInvDocRefBizType(xInvDoc.InvDocType, xInvDoc.InvDocKind != null ? xInvDoc.InvDocKind.ID : 0, xPricedDoc);
                        if (refBizTypes == null)
                        {
                            // A single placeholder entry lets the dropdown render, and it also
                            // marks the field as disabled below.
                            refBizTypes = new List<TextValue> { new TextValue("", "-") };
                        }
                        result["RefBizTypes"] = refBizTypes;

                        refDocs = await GetListInvDocRefDocs(xInvDoc, xPricedDoc, xInvDoc.InvDocKind != null ? xInvDoc.InvDocKind.RefBizTypeFullName : "");
                        if (refDocs == null)
                        {
                            refDocs = new List<ViewModel> { new ViewModel { { "ID", "" }, { "DocDate", "" }, { "DocNo", "" }, { "DocKindTitle", "-" }, { "Comments", "" } } };
                        }
                        result["RefDocs"] = refDocs;
                        refDocDissabled = xInvDoc.RefBizDoc != null || (refBizTypes.Count == 0 || (refBizTypes.Count == 1 && Convert.ToString(refBizTypes[0].Value) == "")) || (xInvDoc.InvDocKind != null && !xInvDoc.InvDocKind.HasRefDoc);
                        result["RefDocDissabled"] = refDocDissabled.ToString().ToLower();
                    }
                    else
                    {
                        // With an existing reference, the stored display objects are shown as the
                        // only choice and the field is locked.
                        refBizTypes = new List<TextValue> { (TextValue)xInvDoc.RefBizType.SecondaryObject };
                        refDocs = new List<ViewModel> { (ViewModel)xInvDoc.RefBizDoc.SecondaryObject };

                        result["RefBizTypes"] = refBizTypes;
                        result["RefDocs"] = refDocs;
                        result["RefDocDissabled"] = "true";
                    }
                    // For reference type 0, the candidates are reloaded for the first listed
                    // business type, so an empty list throws here. The field also stays disabled
                    // while no RefDoc2 is set and the kind enters reference items as serials.
                    if (xInvDoc.RefDocType == 0)
                    {
                        refDocDissabled = xInvDoc.RefBizDoc != null || (refBizTypes.Count == 0 || (refBizTypes.Count == 1 && Convert.ToString(refBizTypes[0].Value) == "")) || (xInvDoc.RefDoc2 == null && ((CInvDocKind)xInvDoc.InvDocKind).Ref2ItemsAsSerial == 1);
                        result["RefDocDissabled"] = refDocDissabled.ToString().ToLower();
                        refDocs = await GetListInvDocRefDocs(xInvDoc, xPricedDoc, Convert.ToString(refBizTypes[0].Value));
                        if (refDocs == null)
                        {
                            refDocs = new List<ViewModel> { new ViewModel { { "ID", "" }, { "DocDate", "" }, { "DocNo", "" }, { "DocKindTitle", "-" }, { "Comments", "" } } };
                        }
                        result["RefDocs"] = refDocs;
                        result["Ref2Value_1"] = xInvDoc.RefDoc2 != null ? xInvDoc.RefDoc2.ID.ToString() : "";
                        result["Ref2Value_2"] = xInvDoc.RefDoc2 != null ? xInvDoc.RefDoc2.ID.ToString() : "";
                    }
                    else if (xInvDoc.RefDocType == ERefDocType.Ref2On1 || xInvDoc.RefDocType == ERefDocType.Ref3On1 ||
                        xInvDoc.RefDocType == ERefDocType.Ref3On2)
                    {
                        result["Ref2Value_2"] = xInvDoc.RefDoc2 != null ? xInvDoc.RefDoc2.ID.ToString() : "";
                    }

                    // When the document has no subsidiary of its own, all four dimension IDs and
                    // names are copied from the first reference present: the business document,
                    // then RefDoc2, then RefDoc3. Without any of them they fall back to -1 or
                    // empty.
                    if (Convert.ToInt32(result["SubSbID"]) <= 0)
                    {
                        result["SubSbID"] = xInvDoc.RefBizDoc != null ? ((InvDocProxy)xInvDoc.RefBizDoc).SubSbID :
                        xInvDoc.RefDoc2 != null ? ((InvDocProxy)xInvDoc.RefDoc2).SubSbID :
                        xInvDoc.RefDoc3 != null ? ((InvDocProxy)xInvDoc.RefDoc3).SubSbID : -1;
                        result["CenterID"] = xInvDoc.RefBizDoc != null ? ((InvDocProxy)xInvDoc.RefBizDoc).CenterID :
                        xInvDoc.RefDoc2 != null ? ((InvDocProxy)xInvDoc.RefDoc2).CenterID :
                        xInvDoc.RefDoc3 != null ? ((InvDocProxy)xInvDoc.RefDoc3).CenterID : -1;
                        result["ProjectID"] = xInvDoc.RefBizDoc != null ? ((InvDocProxy)xInvDoc.RefBizDoc).ProjectID :
                        xInvDoc.RefDoc2 != null ? ((InvDocProxy)xInvDoc.RefDoc2).ProjectID :
                        xInvDoc.RefDoc3 != null ? ((InvDocProxy)xInvDoc.RefDoc3).ProjectID : -1;
                        result["PlaceID"] = xInvDoc.RefBizDoc != null ? ((InvDocProxy)xInvDoc.RefBizDoc).PlaceID :
                        xInvDoc.RefDoc2 != null ? ((InvDocProxy)xInvDoc.RefDoc2).PlaceID :
                        xInvDoc.RefDoc3 != null ? ((InvDocProxy)xInvDoc.RefDoc3).PlaceID : -1;

                        result["SubSbCodeName"] = xInvDoc.RefBizDoc != null ? ((InvDocProxy)xInvDoc.RefBizDoc).SubSbCodeName :
                        xInvDoc.RefDoc2 != null ? ((InvDocProxy)xInvDoc.RefDoc2).SubSbCodeName :
                        xInvDoc.RefDoc3 != null ? ((InvDocProxy)xInvDoc.RefDoc3).SubSbCodeName : "";
                        result["CenterCodeName"] = xInvDoc.RefBizDoc != null ? ((InvDocProxy)xInvDoc.RefBizDoc).CenterCodeName :
                        xInvDoc.RefDoc2 != null ? ((InvDocProxy)xInvDoc.RefDoc2).CenterCodeName :
                        xInvDoc.RefDoc3 != null ? ((InvDocProxy)xInvDoc.RefDoc3).CenterCodeName : "";
                        result["ProjectCodeName"] = xInvDoc.RefBizDoc != null ? ((InvDocProxy)xInvDoc.RefBizDoc).ProjectCodeName :
                        xInvDoc.RefDoc2 != null ? ((InvDocProxy)xInvDoc.RefDoc2).ProjectCodeName :
                        xInvDoc.RefDoc3 != null ? ((InvDocProxy)xInvDoc.RefDoc3).ProjectCodeName : "";
                        result["PlaceCodeName"] = xInvDoc.RefBizDoc != null ? ((InvDocProxy)xInvDoc.RefBizDoc).PlaceCodeName :
                        xInvDoc.RefDoc2 != null ? ((InvDocProxy)xInvDoc.RefDoc2).PlaceCodeName :
                        xInvDoc.RefDoc3 != null ? ((InvDocProxy)xInvDoc.RefDoc3).PlaceCodeName : "";
                    }
                }

                if (xInvDoc.RefBizType != null)
                {
                    result["RefBizType"] = ((TextValue)xInvDoc.RefBizType.PrimaryObject).Value;
                }

                if (xInvDoc.RefBizDoc != null)
                {
                    result["RefDocID"] = ((InvDocProxy)xInvDoc.RefBizDoc.PrimaryObject).ID;
                }

                // Runs when either the reference document or the business type is missing. The
                // exact reference type and RefDoc2 are exposed instead, and this block relies on
                // refBizTypes having been filled, so it needs xGetRefDocs.
                if (result["RefDocID"].ToString() == "" || result["RefBizType"].ToString() == "")
                {
                    result["RefDocType"] = (int)xInvDoc.RefDocType;
                    if (xInvDoc.RefDocType == ERefDocType.Ref2On1 || xInvDoc.RefDocType == ERefDocType.Ref3On1 || xInvDoc.RefDocType == ERefDocType.Ref3On2)
                    {
                        result["RefDocID"] = xInvDoc.RefDoc2?.ID;
                    }

                    refDocDissabled = xInvDoc.RefBizDoc != null || (refBizTypes.Count == 0 || (refBizTypes.Count == 1 && Convert.ToString(refBizTypes[0].Value) == "")) || (xInvDoc.RefDoc2 == null && ((CInvDocKind)xInvDoc.InvDocKind).Ref2ItemsAsSerial == 1);
                    result["RefDocDissabled"] = refDocDissabled.ToString().ToLower();
                }

                if(xInvDoc.Stock != null)
                {
                    result["StockCode"] = xInvDoc.Stock.Code;
                    result["StockName"] = xInvDoc.Stock.Name;
                }
                else
                {
                    result["StockCode"] = "";
                    result["StockName"] = "";
                }
                result["IsLoadError"] = false;
            }

            return result;
        }
        #endregion

        #region ConvertViewModelToInvDoc
        /// <summary>
        /// Merges the posted screen model into xInvDoc. Existing items are matched by position and
        /// only have their asset details refreshed. Extra model rows become new items, and surplus
        /// document rows are dropped from the end. Header references are rebuilt from RefDocID and
        /// RefBizType.
        /// </summary>
        public async Task<CInvDoc> ConvertViewModelToInvDoc(CInvDoc xInvDoc, ViewModel xModel, EInvDocType xInvDocType = EInvDocType.GoodIn, bool xPricedDoc = false
            )
        {
            int i;
            // Assumes xModel["Items"] has at least as many rows as the document. When the document
            // has more, the index fails before the trimming loop below is reached.
            for (i = 0; i < xInvDoc.Items.Count; i++)
            {
                (xInvDoc.Items[i] as CInvDocItem).AssetDetailsInput.Clear();

                // AssetDetails is a JSON array of rows. An empty string means no asset rows, and
                // the cleared list stays empty.
                string assetDetails = Convert.ToString(xModel["Items"][i]["AssetDetails"]);
                if (assetDetails != "")
                {
                    List<ViewModel> assList = JsonConvert.DeserializeObject<List<ViewModel>>(assetDetails);
                    CInvAssetBook asb;
                    for (int j = 0; j < assList.Count; j++)
                    {
                        asb = new CInvAssetBook();

                        asb.NaAssBookStatus = Convert.ToInt32(assList[j]["NaAssBookStatus"]);
                        // Rows marked Old are skipped, so only new asset rows are rebuilt from the
                        // posted values.
                        if ((EAssetStatus)(asb.NaAssBookStatus) == EAssetStatus.Old)
                            continue;

                        asb.AssetGroup = await CPersistable.GetAsync<CRes>(Convert.ToInt32(assList[j]["AssetGroup"]));
                        asb.AssetCountUnit = await CPersistable.GetAsync<CUnit>(Convert.ToInt32(assList[j]["AssetCountUnit"]));
                        asb.AssetCount = Convert.ToDouble(assList[j]["AssetCount"]);
                        asb.ExploitationPeriod = Convert.ToDouble(assList[j]["ExploitationPeriod"]);

                        // Sale returns store asset amounts negated. For example, 500 posted on a
                        // SaleGoodReturn is stored as -500.
                        asb.AssetAmount = Convert.ToDouble(assList[j]["AssetAmount"]) * (xInvDocType == EInvDocType.SaleGoodReturn ? -1 : 1);

                        int gendidoc = Convert.ToInt32(assList[j]["GenDicDocKindID"]);
                        int refGended = Convert.ToInt32(assList[j]["GenDicDocKindRefID"]);
                        int subid = Convert.ToInt32(assList[j]["SubID"]);
                        int accountid = Convert.ToInt32(assList[j]["AccountID"]);
                        int account2id = Convert.ToInt32(assList[j]["Account2ID"]);
                        int account3id = Convert.ToInt32(assList[j]["Account3ID"]);
                        int account4id = Convert.ToInt32(assList[j]["Account4ID"]);
                        int centerid = Convert.ToInt32(assList[j]["CenterID"]);
                        int projectid = Convert.ToInt32(assList[j]["ProjectID"]);
                        int placeid = Convert.ToInt32(assList[j]["PlaceID"]);
                        asb.OrderSbID = Convert.ToInt32(assList[j]["OrderSbID"]);

                        asb.DepreciationGenDoc = new CGenerDoc();
                        asb.DepreciationGenDoc.Sub = await CPersistable.GetAsync<CSub>(subid);
                        asb.DepreciationGenDoc.BizDocKind = await CPersistable.GetAsync<CBizDocKind>(gendidoc);
                        asb.DepreciationGenDoc.RefGenDicDoc = await CPersistable.GetAsync<CGenerDoc>(refGended);
                        asb.DepreciationGenDoc.Account = await CPersistable.GetAsync<CAccount>(accountid);
                        asb.DepreciationGenDoc.Account2 = await CPersistable.GetAsync<CAccount2>(account2id);
                        asb.DepreciationGenDoc.Account3 = await CPersistable.GetAsync<CAccount3>(account3id);
                        asb.DepreciationGenDoc.Account4 = await CPersistable.GetAsync<CAccount4>(account4id);
                        asb.DepreciationGenDoc.Center = await CPersistable.GetAsync<CCenter>(centerid);
                        asb.DepreciationGenDoc.Project = await CPersistable.GetAsync<CProject>(projectid);
                        asb.DepreciationGenDoc.Place = await CPersistable.GetAsync<CPlace>(placeid);

                        (xInvDoc.Items[i] as CInvDocItem).AssetDetailsInput.Add(asb);
                    }
                }
            }

            // i continues from the count of existing items, so this loop appends only the rows
            // beyond them.
            while (i < ((IList)xModel["Items"]).Count)
            {
                CInvDocItem itm = new CInvDocItem();
                itm.RowNo = Convert.ToInt32(xModel["Items"][i]["ItemRowNo"]);

                itm.AssetDetailsInput = new BindingSet<CInvAssetBook>(true);
                string assetDetails = Convert.ToString(xModel["Items"][i]["AssetDetails"]);
                if (assetDetails != "")
                {
                    List<ViewModel> assList = JsonConvert.DeserializeObject<List<ViewModel>>(assetDetails);
                    CInvAssetBook asb;
                    for (int j = 0; j < assList.Count; j++)
                    {
                        asb = new CInvAssetBook();

                        asb.NaAssBookStatus = Convert.ToInt32(assList[j]["NaAssBookStatus"]);
                        if ((EAssetStatus)(asb.NaAssBookStatus) == EAssetStatus.Old)
                            continue;

                        asb.AssetGroup = await CPersistable.GetAsync<CRes>(Convert.ToInt32(assList[j]["AssetGroup"]));
                        asb.AssetCountUnit = await CPersistable.GetAsync<CUnit>(Convert.ToInt32(assList[j]["AssetCountUnit"]));
                        asb.AssetCount = Convert.ToDouble(assList[j]["AssetCount"]);
                        asb.ExploitationPeriod = Convert.ToDouble(assList[j]["ExploitationPeriod"]);

                        double salePrice = Convert.ToDouble(assList[j]["SalePrice"]);
                        asb.AssetAmount = Convert.ToDouble(assList[j]["AssetAmount"]) * (xInvDocType == EInvDocType.SaleGoodReturn ? -1 : 1);

                        asb.DepreciationGenDoc = new CGenerDoc();

                        int gendidoc = Convert.ToInt32(assList[j]["GenDicDocKindID"]);
                        int refGended = Convert.ToInt32(assList[j]["GenDicDocKindRefID"]);
                        int subid = Convert.ToInt32(assList[j]["SubID"]);
                        int accountid = Convert.ToInt32(assList[j]["AccountID"]);
                        int account2id = Convert.ToInt32(assList[j]["Account2ID"]);
                        int account3id = Convert.ToInt32(assList[j]["Account3ID"]);
                        int account4id = Convert.ToInt32(assList[j]["Account4ID"]);
                        int centerid = Convert.ToInt32(assList[j]["CenterID"]);
                        int projectid = Convert.ToInt32(assList[j]["ProjectID"]);
                        int placeid = Convert.ToInt32(assList[j]["PlaceID"]);

                        asb.DepreciationGenDoc.Sub = await CPersistable.GetAsync<CSub>(subid);
                        asb.DepreciationGenDoc.BizDocKind = await CPersistable.GetAsync<CBizDocKind>(gendidoc);
                        asb.DepreciationGenDoc.RefGenDicDoc = await CPersistable.GetAsync<CGenerDoc>(refGended);
                        asb.DepreciationGenDoc.Account = await CPersistable.GetAsync<CAccount>(accountid);
                        asb.DepreciationGenDoc.Account2 = await CPersistable.GetAsync<CAccount2>(account2id);
                        asb.DepreciationGenDoc.Account3 = await CPersistable.GetAsync<CAccount3>(account3id);
                        asb.DepreciationGenDoc.Account4 = await CPersistable.GetAsync<CAccount4>(account4id);
                        asb.DepreciationGenDoc.Center = await CPersistable.GetAsync<CCenter>(centerid);
                        asb.DepreciationGenDoc.Project = await CPersistable.GetAsync<CProject>(projectid);
                        asb.DepreciationGenDoc.Place = await CPersistable.GetAsync<CPlace>(placeid);
                        asb.OrderSbID = Convert.ToInt32(assList[j]["OrderSbID"]);

                        itm.AssetDetailsInput.Add(asb);
                    }
                }

                itm.Good = await CPersistable.GetAsync<CGood>(Convert.ToInt32(xModel["Items"][i]["ItemGoodID"]));
                itm.Batch = await CPersistable.GetAsync< CInvBatch>(Convert.ToInt32(xModel["Items"][i]["ItemBatchID"]));

                double qry = Convert.ToDouble(xModel["Items"][i]["ItemInputQty"]);
                // Qty is the base-unit quantity, InputQty times the unit factor, rounded to 6
                // places. The unit is not set on a new item at this point, so the factor defaults
                // to 1 here.
                itm.Qty = Math.Round(qry * (itm.Unit != null ? itm.Unit.Factor : 1), 6, MidpointRounding.ToEven);
                itm.InputQty = qry;

                itm.Dsc = Convert.ToString(xModel["Items"][i]["ItemDsc"]);
                itm.Account = await CPersistable.GetAsync<CAccount>(Convert.ToInt32(xModel["Items"][i]["ItemAccountID"]));

                itm.Account2 = await CPersistable.GetAsync<CAccount2>(Convert.ToInt32(xModel["Items"][i]["ItemAccount2ID"]));

                itm.ItemIndex = Convert.ToInt32(xModel["Items"][i]["ItemIndex"]);
                itm.SerialNumber = Convert.ToString(xModel["Items"][i]["SerialNumber"]);

                int subid = Convert.ToInt32(xModel["Items"][i]["ItemSubSbID"]);
                itm.Sub = await CPersistable.GetAsync<CSub>(subid);

                int centerid = Convert.ToInt32(xModel["Items"][i]["ItemCenterID"]);
                itm.Center = await CPersistable.GetAsync<CCenter>(centerid);

                int projectid = Convert.ToInt32(xModel["Items"][i]["ItemProjectID"]);
                itm.Project = await CPersistable.GetAsync<CProject>(projectid);

                int placeid = Convert.ToInt32(xModel["Items"][i]["ItemPlaceID"]);
                itm.Place = await CPersistable.GetAsync<CPlace>(placeid);
                itm.RefItemType = (ERefItemType)(Convert.ToInt32($"{xModel["Items"][i]["RefItemType"]}"));

                // Unpriced documents always start items at zero amount and cash, and priced
                // documents take the posted values, negated for sale returns.
                if (!xPricedDoc)
                {
                    itm.Amount = 0;
                    itm.TheCash = 0;
                }
                else
                {
                    itm.Amount = Convert.ToDouble(xModel["Items"][i]["ItemAmount"]) * (xInvDocType == EInvDocType.SaleGoodReturn ? -1 : 1);
                    itm.TheCash = Convert.ToDouble(xModel["Items"][i]["ItemTheCash"]) * (xInvDocType == EInvDocType.SaleGoodReturn ? -1 : 1);
                }

                // For unpriced documents the kind is reloaded and the item linked to the document
                // before any virtual amount is computed.
                if (!xPricedDoc)
                {
                    CInvDocKind xKind = await CPersistable.GetAsync<CInvDocKind>((int)xInvDoc.InvDocKind.ID);
                    xInvDoc.InvDocKind = xKind;
                    itm.InvDoc = xInvDoc;
                    // Amount was just set to 0 above when unpriced, so this branch does not run on
                    // this path.
                    if ((objects.EInvDocKind)xInvDoc.InvDocKind.InvDocKind == objects.EInvDocKind.PhysicalIn && itm.Amount != null && itm.Amount != 0)
                    {
                        itm.Doer = MyApp.Instance.CurrentUser;
                        itm.Amount = await itm.CalcVirtualAmount(itm.Good, xInvDoc.DocDate, xInvDoc.Stock, xKind, itm.Place);
                    }
                }

                // A missing or zero reference ID clears the link rather than keeping any earlier
                // one.
                if (xModel["Items"][i]["RefItemBID"] != null && Convert.ToInt64(xModel["Items"][i]["RefItemBID"]) != 0)
                {
                    itm.RefItemB = await Solvorio.Common.CPersistable.GetAsync<Solvorio.Inventory.CInvDocItem>(Convert.ToInt64(xModel["Items"][i]["RefItemBID"]));
                }
                else
                {
                    itm.RefItemB = null;
                }

                if (xModel["Items"][i]["RefItemCID"] != null && Convert.ToInt64(xModel["Items"][i]["RefItemCID"]) != 0)
                {
                    itm.RefItemC = await Solvorio.Common.CPersistable.GetAsync<Solvorio.Inventory.CInvDocItem>(Convert.ToInt64(xModel["Items"][i]["RefItemCID"]));
                }
                else
                {
                    itm.RefItemC = null;
                }

                if (xModel["Items"][i]["RefItemDID"] != null && Convert.ToInt64(xModel["Items"][i]["RefItemDID"]) != 0)
                {
                    itm.RefItemD = await Solvorio.Common.CPersistable.GetAsync<Solvorio.Inventory.CInvDocItem>(Convert.ToInt64(xModel["Items"][i]["RefItemDID"]));
                }
                else
                {
                    itm.RefItemD = null;
                }

                if (xModel["Items"][i]["RefInvDocProdOrderID"] != null && Convert.ToInt64(xModel["Items"][i]["RefInvDocProdOrderID"]) != 0)
                {
                    itm.InvDocProdOrder = await Solvorio.Common.CPersistable.GetAsync<Solvorio.Inventory.CInvDoc>(Convert.ToInt64(xModel["Items"][i]["RefInvDocProdOrderID"]));
                }
                else
                {
                    itm.InvDocProdOrder = null;
                }

                // This field is tested with IsNullOrEmpty rather than null, so an empty string
                // from the screen counts as no reference.
                if (!string.IsNullOrEmpty(Convert.ToString(xModel["Items"][i]["RefItemD_RefInvDocProdOrderID"])) && Convert.ToInt64(xModel["Items"][i]["RefItemD_RefInvDocProdOrderID"]) != 0)
                {
                    itm.RefItemD_InvDocProdOrder = await Solvorio.Common.CPersistable.GetAsync<Solvorio.Inventory.CInvDoc>(Convert.ToInt64(xModel["Items"][i]["RefItemD_RefInvDocProdOrderID"]));
                }
                else
                {
                    itm.RefItemD_InvDocProdOrder = null;
                }

                xInvDoc.Items.Add(itm);
                i++;
            }

            // Removes trailing document items until the count matches the model, so deleted rows
            // are dropped only from the end.
            while (((IList)xModel["Items"]).Count < xInvDoc.Items.Count)
            {
                i = ((IList)xModel["Items"]).Count;
                xInvDoc.Items.RemoveAt(i);
            }

            xInvDoc.QtyComments = Convert.ToString(xModel["QtyComments"]);
            int centid = Convert.ToInt32(xModel["CenterID"]);
            // The screen sends -1 for "none"; it is turned into ID 0 before the lookup.
            if (centid == -1) centid = 0;
            xInvDoc.Center = await CPersistable.GetAsync<CCenter>(centid);
            int projectId = Convert.ToInt32(xModel["ProjectID"]);
            if (projectId == -1) projectId = 0;
            xInvDoc.Project = await CPersistable.GetAsync<CProject>(projectId);
            int placeId = Convert.ToInt32(xModel["PlaceID"]);
            if (placeId == -1) placeId = 0;
            xInvDoc.Place = await CPersistable.GetAsync<CPlace>(placeId);

            // A RefBizType above 7 means a reference to another inventory document of the same
            // type. For example, 9 becomes 2 after subtracting 7. Values 1 to 3 select which
            // secondary reference form to build. Zero, negative values or a zero RefDocID clear
            // all three references.
            int refDocId = Convert.ToInt32(xModel["RefDocID"]);
            if (refDocId != 0)
            {
                int refDocType = Convert.ToInt32(xModel["RefBizType"]);
                if (refDocType > 0)
                {
                    if (refDocType > 7)
                    {
                        refDocType = refDocType - 7;
                        xInvDoc.RefBizDoc = await CInvDocMgr.Instance().GetInvDocAsync((EInvDocType)xInvDoc.InvDocType, refDocId);
                        xInvDoc.RefDoc2 = null;
                        xInvDoc.RefDoc3 = null;
                    }
                    else
                    {
                        xInvDoc.RefBizDoc = null;

                        if (refDocType == 1) //Ref2On1 => RefL Doc + 2 On1
                        {
                            xInvDoc.RefDoc2 = await Solvorio.Common.CPersistable.GetAsync<CInvDocBase>(refDocId);
                            xInvDoc.RefDoc3 = null;
                        }
                        else if (refDocType == 2)  //Ref3On1 => RefL Doc + 3 On1
                        {
                            xInvDoc.RefDoc2 = await Solvorio.Common.CPersistable.GetAsync<CInvDocBase>(refDocId);

                            // RefDoc3 is accepted only if its kind is linked through CInvDoc2Kind
                            // to the RefDoc2 document. The IDs are concatenated as integers, and
                            // no match leaves RefDoc3 null.
                            string queryExpr = "select d from ancestor CInvDoc as d where " +
                                                "d.InvDocKind.ID in (select k.ID from ancestor CInvDocKind as k, " +
                                                    "CInvDoc2Kind as dk where dk.InvDocKind.Parent = k and " +
                                                    "dk.FinDoc = " + ((InvDocProxy)xInvDoc.RefDoc2).ID.ToString() +
                                                ") and d.ID = " + refDocId.ToString();

                            xInvDoc.RefDoc3 = Solvorio.Common.CPersistable.GetFirst<CInvDocBase>(queryExpr);

                        }
                        else if (refDocType == 3)  //Ref3On2 => RefL Doc + 3 On 2
                        {
                            xInvDoc.RefDoc2 = await Solvorio.Common.CPersistable.GetAsync<CInvDocBase>(refDocId);
                            xInvDoc.RefDoc3 = null;
                        }
                    }
                }
                else
                {
                    xInvDoc.RefBizDoc = null;
                    xInvDoc.RefDoc2 = null;
                    xInvDoc.RefDoc3 = null;
                }
            }
            else
            {
                xInvDoc.RefBizDoc = null;
                xInvDoc.RefDoc2 = null;
                xInvDoc.RefDoc3 = null;
            }

            return xInvDoc;
        }
        #endregion

        #region GetListInvDocRefBizType
        /// <summary>
        /// Returns the business types a document kind may reference. An unknown kind or one without
        /// references gives an empty list.
        /// </summary>
        public async Task<IList<TextValue>> GetListInvDocRefBizType(EInvDocType xInvDocType, int xInvDocKindID, bool xPricedDoc)
        {
            CInvDocKind kind = await CPersistable.GetAsync<CInvDocKind>(xInvDocKindID);
            List<TextValue> refBizTypes = new List<TextValue>();

            if (kind != null && kind.HasRefDoc)
            {
                List<TextValue> refBizTypesItems = (kind == null ? new List<TextValue>() : kind.Get2ItemsRefBizTypes(false));
                // The blank entry is added only when the kind yields no types, so a list with just
                // the blank entry means nothing can be chosen.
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
        /// Lists documents of the chosen business type as dropdown rows ordered by date and number.
        /// An empty selection or "-1" returns null, and so does a missing list from the manager.
        /// </summary>
        public async Task<IList<ViewModel>?> GetListInvDocRefDocs(EInvDocType xInvDocType, int xInvDocKindID, bool xPricedDoc, string xRefBizTypeSelectedValue, int xInvDocID)
        {
            if (CalrenorOther.Empty(xRefBizTypeSelectedValue) || xRefBizTypeSelectedValue == "-1") return null;

            CInvDoc invDoc = await GetInvDoc(xInvDocType, xInvDocID);
            CInvDocKind kind = CPersistable.Get<CInvDocKind>(typeof(CInvDocKind), xInvDocID);

            // Stock code is read only for receipt, issue and request types. Request types are also
            // restricted to the document's own stock.
            string stockCol = (Convert.ToString(xRefBizTypeSelectedValue) == "GoodIn" || Convert.ToString(xRefBizTypeSelectedValue) == "GoodOut" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqIn" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqOut") ? "{0}.Stock.Code" : "''";
            string stockCnd = (Convert.ToString(xRefBizTypeSelectedValue) == "InvReqIn" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqOut") ? "{0}.Stock = " + invDoc.StockID?.ToString() : "";

            var arr = CGoodMgr.Instance().GetDocList2Array(Convert.ToString(xRefBizTypeSelectedValue), "{0}.ID, {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo, {0}.GenericDoc.Comments, " + stockCol, stockCnd + " Order By {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo");

            if (arr == null) return null;

            List<ViewModel> list = new List<ViewModel>();

            foreach (object[] a in arr)
            {
                string docDate = Convert.ToString(a[1]);
                int docNo = Convert.ToInt32(a[2]);
                string stockName = Convert.ToString(a[4]);
                // The label and comments show "stock code" only when a stock is present, and a
                // separator is added only when both parts are non-empty.
                if (!CalrenorOther.Empty(stockName)) stockName = "انبار ".Translate() + stockName;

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
        /// Behaves the same as the overload above, but takes the document directly and returns null
        /// only for an empty selection.
        /// </summary>
        public async Task<IList<ViewModel>?> GetListInvDocRefDocs(CInvDoc xInvDoc, bool xPricedDoc, string xRefBizTypeSelectedValue)
        {
            if (CalrenorOther.Empty(xRefBizTypeSelectedValue)) return null;

            string stockCol = (Convert.ToString(xRefBizTypeSelectedValue) == "GoodIn" || Convert.ToString(xRefBizTypeSelectedValue) == "GoodOut" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqIn" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqOut") ? "{0}.Stock.Code" : "''";
            string stockCnd = (Convert.ToString(xRefBizTypeSelectedValue) == "InvReqIn" || Convert.ToString(xRefBizTypeSelectedValue) == "InvReqOut") ? "{0}.Stock = " + xInvDoc.StockID?.ToString() : "";

            var arr = CGoodMgr.Instance().GetDocList2Array(Convert.ToString(xRefBizTypeSelectedValue), "{0}.ID, {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo, {0}.GenericDoc.Comments, " + stockCol, stockCnd + " Order By {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo");

            List<ViewModel> list = new List<ViewModel>();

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
        /// Builds the side filter form for the document list and applies saved filter values when
        /// they are given.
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
        /// Moves each document in xIDs to the requested state, one at a time in array order. The
        /// first failure throws, and documents already moved stay moved, so count is only
        /// meaningful on full success. xToStatus, xUseSessionForLoad and xCurrentUser are not read.
        /// </summary>
        public async Task<Tuple<int, string>> ChangeStatusDocs(int[] xIDs, EDocStatus xToStatus, EQtyStatus xToQtyStatus, 
            bool xPricedDoc = false, bool xUseSessionForLoad = false, IUser xCurrentUser = null)
        {

            // The whole batch is refused while the current stock is in adjustment, before any
            // document is loaded.
            if (CInventoryMgr.Instance().CurrentStock.InAdjust)
            {
                throw new Exception("انبار جاري در حال انبارگرداني است".Translate());
            }

            int count = 0;
            for (int i = 0; i < xIDs.Length; i++)
            {
                CInvDoc invDoc = await CPersistable.GetXAsync<CInvDoc>(xIDs[i]);
                // In priced mode a target of Confirmed means stepping down to draft, and any other
                // target means confirming. In quantity mode Draft steps down and anything else
                // confirms. The target names the button pressed, not always the resulting state.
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
                            // The error message combines the document description with the inner
                            // message, so the user sees which document in the batch stopped the
                            // run.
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
        /// Builds one closing issue and one matching receipt for the current stock from supply
        /// balances between FromDate and ToDate. Both are quantity-confirmed and saved in one DB
        /// session. The work runs on a separate task because the manager calls below are
        /// synchronous.
        /// </summary>
        public async Task<string> SaveConvertToInvDocs(ViewModel model)
        {

            Task<string> tsk = new Task<string>(() =>
            {
                string fromDate = $"{model["FromDate"]}".CalrenorPersianCharNormalization();
                string toDate = $"{model["ToDate"]}".CalrenorPersianCharNormalization();

                string goodInDate = $"{model["GoodInDate"]}".CalrenorPersianCharNormalization();
                string goodOutDate = $"{model["GoodOutDate"]}".CalrenorPersianCharNormalization();

                // AsPrc arrives as "0"/"1" text. An empty value means unpriced, while any other
                // non-numeric text throws.
                bool asPrice = !CalrenorOther.Empty($"{model["AsPrc"]}") && Convert.ToBoolean(Convert.ToInt32($"{model["AsPrc"]}"));
                string comments = $"{model["Comments"]}";

                // An empty kind ID becomes 0, and the kind is then whatever Get returns for ID 0.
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

                CInvDoc goodIn = CInvDoc.New(EInvDocType.GoodIn, stock, goodInDate,false);
                CInvDoc goodOut = CInvDoc.New(EInvDocType.GoodOut, stock, goodOutDate,false);

                goodIn.DocDate = goodInDate;
                goodOut.DocDate = goodOutDate;

                goodIn.InvDocKind = goodInKind;
                goodOut.InvDocKind = goodOutKind;

                goodIn.QtyComments = "رسيد پايان دوره".Translate() + (CalrenorOther.Empty(comments) ? "" : "-" + comments);
                goodOut.QtyComments = "حواله پايان دوره".Translate() + (CalrenorOther.Empty(comments) ? "" : "-" + comments);

                goodIn.Stock = stock;
                goodOut.Stock = stock;

                foreach (CInvAdjustItem xItm in items)
                {
                    // Only items with a positive system count are copied. Zero or negative
                    // balances produce no rows, so an empty period yields no documents and the
                    // method still returns "".
                    if (xItm.SystemCount > 0)
                    {
                        // Each balance produces an identical issue row and receipt row. With
                        // asPrice, both carry the rounded amount; for example 1234.5 becomes 1234
                        // under banker's rounding, so the stock is emptied and refilled at the
                        // same value.
                        CInvDocItem itm = goodOut.NewItem();
                        itm.Good = xItm.Good;
                        itm.Qty = xItm.SystemCount;
                        itm.InputQty = itm.Qty;
                        // The quantity is in the good's base unit, so the base unit is assigned to
                        // make InputQty equal Qty.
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

                DBSession xDbs = new DBSession(false, true);
                try
                {
                    // The receipt is confirmed and saved before the issue, in the same session, so
                    // both documents commit together or not at all. IgnoreCurrentYearValidation
                    // allows dates outside the current year.
                    if (goodIn.Items.Count > 0)
                    {
                        goodIn.IgnoreCurrentYearValidation = true;
                        goodIn.ValidateQty(xDbs);
                        goodIn.UpToQtyConfirm(xDbs);
                        goodIn.Save(xDbs);
                    }
                    if (goodOut.Items.Count > 0)
                    {
                        goodOut.IgnoreCurrentYearValidation = true;
                        goodOut.ValidateQty(xDbs);
                        // The extra true argument is passed only for the issue, unlike the
                        // receipt.
                        goodOut.UpToQtyConfirm(xDbs, true);
                        goodOut.Save(xDbs);
                    }
                    xDbs.Commit();
                }
                catch (Exception err)
                {
                    // On failure the session is closed without commit, so neither document is
                    // stored. Only the message is rethrown, and the stack trace is lost.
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
        /// Follows the same steps, checks and single-session save as SaveConvertToInvDocs.
        /// </summary>
        public async Task<string> SaveClosingDocs(ViewModel model)
        {
            Task<string> tsk = new Task<string>(() =>
            {

                string fromDate = $"{model["FromDate"]}".CalrenorPersianCharNormalization();
                string toDate = $"{model["ToDate"]}".CalrenorPersianCharNormalization();

                string goodInDate = $"{model["GoodInDate"]}".CalrenorPersianCharNormalization();
                string goodOutDate = $"{model["GoodOutDate"]}".CalrenorPersianCharNormalization();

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

                DBSession xDbs = new DBSession(false, true);
                try
                {
                    if (goodIn.Items.Count > 0)
                    {
                        goodIn.IgnoreCurrentYearValidation = true;
                        goodIn.ValidateQty(xDbs);
                        goodIn.UpToQtyConfirm(xDbs);
                        goodIn.Save(xDbs);
                    }
                    if (goodOut.Items.Count > 0)
                    {
                        goodOut.IgnoreCurrentYearValidation = true;
                        goodOut.ValidateQty(xDbs);
                        goodOut.UpToQtyConfirm(xDbs, true);
                        goodOut.Save(xDbs);
                    }
                    xDbs.Commit();
                }
                catch (Exception err)
                {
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
        /// Applies a status change already written onto xInvDoc by calling the matching transition
        /// within the given session. The caller owns xDbs and commits it.
        /// </summary>
        public CInvDoc ChangeStatusInvDoc(bool xPricedDoc, CInvDoc xInvDoc, ISession xDbs,
            EDocStatus xOldDocStatus, EQtyStatus xOldQtyStatus)
        {
            // OnChangeStatus receives the old status and the status already set on the document,
            // so it runs before the old values are written back below.
            xInvDoc.OnChangeStatus(xDbs, xOldDocStatus, xInvDoc.DocStatus);
            // In quantity mode QtyStatus holds the requested target: Draft means revert to
            // quantity draft, Confirmed means confirm quantities. Any other value leaves the
            // document as OnChangeStatus left it.
            if (!xPricedDoc)
            {
                // The target status is read before it is overwritten, because DownToQtyDraft and
                // UpToQtyConfirm expect to start from the old state and perform the transition
                // themselves.
                if ((int)xInvDoc.QtyStatus == (int)EQtyStatus.Draft)
                {
                    xInvDoc.DocStatus = xOldDocStatus;
                    xInvDoc.QtyStatus = xOldQtyStatus;

                    xInvDoc.DownToQtyDraft(xDbs);
                }
                else if ((int)xInvDoc.QtyStatus == (int)EQtyStatus.Confirmed)
                {
                    xInvDoc.DocStatus = xOldDocStatus;
                    xInvDoc.QtyStatus = xOldQtyStatus;

                    xInvDoc.UpToQtyConfirm(xDbs);

                    // After an issue is confirmed, the goods on it are checked against
                    // GetGoodOrders for this stock. Any rows found are rendered into ErrorReport,
                    // and the document is still returned.
                    if (xInvDoc.InvDocType == EInvDocType.GoodOut)
                    {
                        // Builds a comma-separated ID list, for example goods 12, 40 and 40 give
                        // "12,40,40". Duplicates are not removed.
                        string goodIDs = ""; //goodsId separate with ','
                        foreach (CInvDocItem oItm in xInvDoc.Items)
                            goodIDs += (goodIDs == "" ? "" : ",") + oItm.Good.ID.ToString();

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
                if ((int)xInvDoc.QtyStatus == (int)EQtyStatus.PriceConfirmed)
                {
                    xInvDoc.DocStatus = xOldDocStatus;
                    xInvDoc.QtyStatus = xOldQtyStatus;

                    xInvDoc.UpToConfirm(xDbs);
                }
                else if ((int)xInvDoc.QtyStatus == (int)EQtyStatus.Confirmed)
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
