// The given forms of four InventoryRepository methods, written against an inventory layer that exists nowhere (asset
// book lines CInvAssetBook/CGenerDoc/CSub/CAccount2-4, three references RefBizDoc/RefDoc2/RefDoc3 with ERefDocType,
// CFinGoodMgr/CGoods' BOM node manager, CAcc3/CTreasury/InitializerFromRoot); out of the build (Solvorio.WebData.csproj).
// The built forms: ConvertInvDocToViewModel and ConvertViewModelToInvDoc call CreateLineView (InventoryRepository.DocView.cs)
// and SaveInvDocFromJsonAsync (InventoryRepository.DocFromJson.cs); ConvertViewModelToInvDocKind (InventoryRepository.DocKinds.cs) takes
// the accounts by their codes; CheckBOM, which nothing calls, has none.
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
using Solvorio.AccessControl;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Sale;
using Solvorio.Tree;
using Solvorio.WebData.BLL;
using Solvorio.WebData.DTO;
using System.Text.Json;
using Solvorio.TaxGov;
using Solvorio.WebData;
using System.Data;
using System.Numerics;
using System.Data.SqlTypes;
using Solvorio.Purchase;

namespace Solvorio.WebData.Repositories
{
    public partial class InventoryRepository
    {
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

            // Builds detached account objects carrying only codes and the top-level title read
            // from the model; nothing is loaded here. A missing CreditAccount or LLAccount node in
            // the model would make these chained reads fail.
            xInvDocKind.CreditAccount = new CAcc3()
            {
                LLAccount = new CLLAcc()
                {
                    TopAccount = new CTopAcc()
                    {
                        Title = xModel.GetViewModel(nameof(xInvDocKind.CreditAccount)).GetViewModel("LLAccount")
                            .GetViewModel("Kol").GetString("Title")
                    },
                    Code = xModel.GetViewModel(nameof(xInvDocKind.CreditAccount)).GetViewModel("LLAccount")
                        .GetString("Code")
                },
                Code = xModel.GetViewModel(nameof(xInvDocKind.CreditAccount)).GetString("Code")
            };
            // A positive ID loads the treasury; zero or a negative ID clears it.
            xInvDocKind.CreditTreasury = xModel.GetViewModel(nameof(xInvDocKind.CreditTreasury)).GetInt32("ID") > 0
                ? await CTreasury.GetAsync<CTreasury>(
                    xModel.GetViewModel(nameof(xInvDocKind.CreditTreasury)).GetInt32("ID"))
                : null;
            var cSubsidiary = xModel.GetViewModel(nameof(xInvDocKind.CreditCenter));
            // Cleared first, so a missing center or an ID of 0 removes any earlier initializer.
            xInvDocKind.CreditCenterInitializer = null;
            if (cSubsidiary != null && cSubsidiary.GetInt32("ID") > 0)
            {
                var creditCenter = await CPersistable.GetXAsync<CCenter>(cSubsidiary.GetInt32("ID"));
                // If the center is not found, the initializer returns its argument unchanged,
                // leaving the subsidiary as it was.
                xInvDocKind.CreditCenterInitializer =
                    (InitializerFromRoot<CGenericSubsidiary>) (s => (CGenericSubsidiary) creditCenter ?? s);
            }

            xInvDocKind.DebitAccount = new CAcc3
            {
                LLAccount = new CLLAcc
                {
                    TopAccount = new CTopAcc
                    {
                        Title = xModel.GetViewModel(nameof(xInvDocKind.DebitAccount)).GetViewModel("LLAccount")
                            .GetViewModel("Kol").GetString("Title"),
                    },
                    Code = xModel.GetViewModel(nameof(xInvDocKind.DebitAccount)).GetViewModel("LLAccount")
                        .GetString("Code"),
                },
                Code = xModel.GetViewModel(nameof(xInvDocKind.DebitAccount)).GetString("Code")
            };
            xInvDocKind.DebitTreasury = xModel.GetViewModel(nameof(xInvDocKind.DebitTreasury)).GetInt32("ID") > 0
                ? await CTreasury.GetAsync<CTreasury>(
                    xModel.GetViewModel(nameof(xInvDocKind.DebitTreasury)).GetInt32("ID"))
                : null;
            var debitSubsidiary = xModel.GetViewModel(nameof(xInvDocKind.DebitCenter));
            // Same rule as the credit side: reset first, and set only for a positive center ID.
            xInvDocKind.DebitCenterInitializer = null;
            if (debitSubsidiary != null && debitSubsidiary.GetInt32("ID") > 0)
            {
                var debitCenter = await CPersistable.GetXAsync<CCenter>(debitSubsidiary.GetInt32("ID"));
                xInvDocKind.DebitCenterInitializer =
                    (InitializerFromRoot<CGenericSubsidiary>) (s => (CGenericSubsidiary) debitCenter ?? s);
            }

            return xInvDocKind;
        }

        /// <summary>
        /// Returns the saved bill of materials for the good in xModel["GoodID"]. If none is found,
        /// it builds a new one-unit BOM whose component lines are copied from a second lookup of
        /// the same good.
        /// </summary>
        public async Task<CBOM> CheckBOM(ViewModel xModel)
        {
            var bom = new CBOM();
            var test = CFinGoodMgr.Instance().List();

            var mgr = CGoods.Instance().GetBOMNodeMgr();
            mgr.AddCriteria("ID", xModel["GoodID"].AsInt());
            // FirstOrDefault gives null when no BOM node matches the good, and that sends control
            // to the branch that builds a new one.
            bom = (await mgr.GetBOM()).FirstOrDefault();

            if (bom == null)
            {
                bom = new CBOM();
                bom.GoodID = xModel["GoodID"].AsInt();
                bom.GoodName = xModel["GoodName"].AsString();

                // A new BOM always describes the components of a single unit of the product.
                bom.Qty = 1;

                bom.AutoOutput = xModel["AutoOutput"].AsBoolean();
                bom.Items = new List<CBOM>();


                var mgr1 = CGoods.Instance().GetBOMNodeMgr();
                mgr1.AddCriteria("ID", bom.GoodID);
                var list = await mgr1.GetBOM();
                var boms = list.ToList();

                // Reading boms[0] throws when the second lookup returns nothing. If Items is null,
                // listComponent is null, the Count check is false, and the ForEach call then
                // throws.
                var listComponent = boms[0].Items?.ToList();
                if (listComponent?.Count == 0)
                    return bom;

                listComponent.ForEach(q =>
                {
                    // The new lines take their ParentID, KitID and DocSource from the unsaved BOM,
                    // so these keep the values a fresh CBOM has and are not the values of a saved
                    // record.
                    var tempBom = new CBOM()
                    {
                        ParentID = bom.ID,
                        KitID = bom.KitID,
                        DocSource = bom.DocSource,
                        GoodID = q.GoodID,
                        GoodName = q.GoodName ?? "",
                        Qty = q.Qty,
                        AutoOutput = q.AutoOutput
                    };
                    bom.AddItem(tempBom);
                });
            }
            return bom;
        }
    }
}
