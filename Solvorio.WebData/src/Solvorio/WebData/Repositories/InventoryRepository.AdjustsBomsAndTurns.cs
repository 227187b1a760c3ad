/*
 * Converts inventory adjustments, bills of materials and good-turn rows between domain objects and
 * the nested ViewModel dictionaries exchanged with the web client, and persists edited bill lists.
 * The outgoing conversions flatten an object and its references into nested ViewModels, putting 0,
 * "" or false in place of missing values so the client gets a stable shape. The incoming
 * conversions parse client JSON, load each referenced entity by its ID through GetAsync and write
 * the values onto an existing or new object without saving it. SaveBOMList then validates, deletes
 * and saves within one DBSession that is committed once at the end. GetRelatedKeyToFactory asks
 * the kernel repository, then the good repository, before trying its own factory case.
 */
using System.Data;
using System.Text.Json;
using NHibernate;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.SibGood;
using NHibernate.Util;

namespace Solvorio.WebData.Repositories;

public partial class InventoryRepository : IInventoryRepository
{
    #region Inventory Adjustment

    /// <summary>
    /// Builds the ViewModel for one adjustment: a header with the stock nested inside it, plus the
    /// item rows only when xLoadItems is true. The stock's AdjustDate and InAdjust flags travel
    /// with the header, so a header-only model still shows the stock's adjustment state.
    /// </summary>
    public ViewModel ConvertInvAdjustToViewModel(CInvAdjust xInvAdjust, bool xLoadItems = false)
    {
        var vModel = new ViewModel()
                     {
                         { "ID", xInvAdjust.ID },
                         {
                             "Stock", new ViewModel()
                                      {
                                          {
                                              "ID", xInvAdjust.Stock.ID
                                          },
                                          {
                                              "Name", xInvAdjust.Stock.Name
                                          },
                                          {
                                              "AdjustDate", xInvAdjust.Stock.AdjustDate
                                          },
                                          {
                                              "InAdjust", xInvAdjust.Stock.InAdjust
                                          }
                                      }
                         },
                         {
                             "Status", xInvAdjust.Status
                         },
                         {
                             "StatusText", xInvAdjust.StatusText
                         },
                         {
                             "Date", xInvAdjust.Date
                         },
                         {
                             "Comments", xInvAdjust.Comments
                         },
                     };

        // Header-only output suits list views; in that case the returned model has no "Items" key
        // at all, not an empty array.
        if (!xLoadItems)
        {
            return vModel;
        }

        // The array has one slot per item, and the order of Items.ToList() decides the row order
        // sent to the client.
        var itemsList = new ViewModel[xInvAdjust.Items.Count];
        for (int index = 0; index < xInvAdjust.Items.Count; index++)
        {
            var item = xInvAdjust.Items.ToList()[index];
            // Each nested Batch, ParentGood and Good object is always emitted, with 0 and "" when
            // the reference is null. The client therefore never sees a missing object.
            // Counting1–3, the Difference values and SystemCount are passed through unchanged.
            itemsList[index] = new ViewModel()
                               {
                                   { "ID", item.ID },
                                   { "BatchNo", item.BatchNo ?? "" },
                                   {
                                       "Batch", new ViewModel()
                                                {
                                                    { "ID", item.Batch?.ID ?? 0 },
                                                    { "GoodID", item.Batch?.GoodID ?? 0 },
                                                    { "BatchNo", item.Batch?.BatchNo ?? "" },
                                                    { "GoodName", item.Batch?.GoodName ?? "" },
                                                }
                                   },
                                   { "ParentGoodName", item?.ParentGoodName ?? "" },
                                   {
                                       "ParentGood", new ViewModel()
                                                     {
                                                         { "ID", item.ParentGood?.ID ?? 0 },
                                                         { "CodeName", item.ParentGood?.CodeName ?? "" },
                                                         { "Code", item.ParentGood?.Code ?? 0 },
                                                         { "Name", item.ParentGood?.Name ?? "" },
                                                     }
                                   },
                                   { "GoodName", item?.GoodName ?? "" },
                                   { "GoodLocation", item?.GoodLocation ?? "" },
                                   { "GoodCode", item?.GoodCode ?? 0 },
                                   {
                                       "Good", new ViewModel()
                                               {
                                                   { "ID", item.Good?.ID ?? 0 },
                                                   { "CodeName", item.Good?.CodeName ?? "" },
                                                   { "Code", item.Good?.Code ?? 0 },
                                                   { "Name", item.Good?.Name ?? "" },
                                               }
                                   },
                                   { "Amount", item?.Amount ?? 0 },
                                   { "Counting1", item.Counting1 },
                                   { "Counting2", item.Counting2 },
                                   { "Counting3", item.Counting3 },
                                   { "Difference", item.Difference },
                                   { "Difference1", item.Difference1 },
                                   { "Difference2", item.Difference2 },
                                   { "Difference3", item.Difference3 },
                                   { "GoodUnitName", item.GoodUnitName ?? "" },
                                   { "SystemCount", item.SystemCount },
                                   { "IsSystemObj", item.IsSystemObj }
                               };
        }

        // Attaches the rows under "Items", the same key ConvertViewModelToInvAdjust reads when the
        // model comes back.
        vModel["Items"] = itemsList;
        return vModel;
    }

    /// <summary>
    /// Writes client values onto the passed adjustment and returns that same instance, unsaved.
    /// Header fields are applied first, then the stock, then the items, each of which is matched to
    /// an existing item or created. An absent or blank "Items" value leaves the current items
    /// untouched.
    /// </summary>
    public async Task<CInvAdjust> ConvertViewModelToInvAdjust(CInvAdjust xInvAdjust, ViewModel xModel)
    {
        // CInvAdjust
        if (Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0)
        {
            // The ID is only overwritten when positive, so a missing or 0 ID keeps whatever ID the
            // adjustment already has.
            xInvAdjust.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0");
        }

        // Interpolation turns a null value into "" before normalization, so Comments and Date are
        // never set from a null model entry.
        xInvAdjust.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization() ?? "";
        xInvAdjust.Date = $"{xModel["Date"]}".CalrenorPersianCharNormalization() ?? "";
        if (Convert.ToInt32(xModel["Status"]?.ToString() ?? "0") > 0)
        {
            // Status works like ID: 0 or a missing value keeps the current status, and any
            // positive number is cast to EInvAdjustStatus.
            xInvAdjust.Status = (EInvAdjustStatus)Convert.ToInt32(xModel["Status"]?.ToString() ?? "0");
        }

        // Stock
        JsonElement? stock = null;
        if (xModel["Stock"] != null)
        {
            // The stock value is re-parsed from its string form, and a null entry leaves stock
            // null.
            stock = JsonDocument.Parse($"{xModel["Stock"]}").RootElement;
        }

        // GetProperty throws when the stock object has no "ID" member. An empty ID value, or no
        // stock at all, gives 0.
        int stockID = stock is { } && !$"{stock.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{stock.Value.GetProperty("ID")}") : 0;
        // Stock is reassigned on every call. When the client sent no stock ID, it is loaded with
        // ID 0.
        xInvAdjust.Stock = await CInvAdjust.GetAsync<CStock>(stockID);

        // Items
        if (xModel["Items"] == null)
        {
            return xInvAdjust;
        }

        string json = xModel["Items"]?.ToString();
        if (string.IsNullOrWhiteSpace(json))
        {
            return xInvAdjust;
        }

        // The document is parsed outside the try but disposed in the finally, so it is released on
        // every return path below.
        JsonDocument doc = JsonDocument.Parse(json);

        try
        {
            // Deserialize once into a ViewModel[]
            var items = JsonSerializer.Deserialize<ViewModel[]>(doc.RootElement);
            // A null or empty array keeps the existing items as they are; removed rows are not
            // deleted here.
            if (items == null || items.Length == 0)
            {
                return xInvAdjust;
            }

            // Track all IDs that came from the client
            List<int> editedIds = new List<int>();

            foreach (var item in items)
            {
                int id = 0;
                if (item["ID"] is JsonElement jsId && jsId.ValueKind == JsonValueKind.Number)
                {
                    jsId.TryGetInt32(out id);
                }

                if (id > 0)
                {
                    editedIds.Add(id);
                }

                // An existing item is matched only when the adjustment is already stored and the
                // row carries a positive ID. A row whose ID is not found among Items, for example
                // 7 when no item has ID 7, gets a new item instead.
                CInvAdjustItem existedItem = (!xInvAdjust.IsNew && id > 0) ? xInvAdjust.Items.FirstOrDefault(w => w.ID == id) : null;

                CInvAdjustItem detail = existedItem ?? xInvAdjust.NewItem();

                int goodId = 0;
                
                // The good's ID is taken from a top-level positive numeric "GoodID" first, and
                // otherwise from a nested "Good" object's numeric ID. A string such as "5" fails
                // the Number check and is ignored.
                if (item.TryGetValue("GoodID", out var goodIdObj) && 
                    goodIdObj is JsonElement goodIdElement && 
                    goodIdElement.ValueKind == JsonValueKind.Number && 
                    goodIdElement.TryGetInt32(out int goodIdValue) && 
                    goodIdValue > 0)
                {
                    goodId = goodIdValue;
                }
                else if (item.TryGetValue("Good", out var goodObj) && 
                     goodObj is JsonElement goodElement && 
                     goodElement.ValueKind == JsonValueKind.Object && 
                     goodElement.TryGetProperty("ID", out JsonElement goodIdProperty) &&
                     goodIdProperty.ValueKind == JsonValueKind.Number && 
                     goodIdProperty.TryGetInt32(out int goodPropertyId) && 
                     goodPropertyId > 0)
                {
                    goodId = goodPropertyId;
                }
                
                
                // When neither source gives a positive ID, the detail keeps its current Good,
                // which on a new item is whatever NewItem set.
                if (goodId > 0)
                {
                    detail.Good = await CInvAdjustItem.GetAsync<IGood>(goodId);
                }

                // Amount is copied only when the element reads as a double. The three countings
                // and SystemCount below follow the same pattern. The Difference values sent by
                // ConvertInvAdjustToViewModel are never read back.
                if (item["Amount"] is JsonElement jsAmount && jsAmount.TryGetDouble(out double amount))
                {
                    detail.Amount = amount;
                }

                if (item["Counting1"] is JsonElement jsC1 && jsC1.TryGetDouble(out double c1))
                {
                    detail.Counting1 = c1;
                }

                if (item["Counting2"] is JsonElement jsC2 && jsC2.TryGetDouble(out double c2))
                {
                    detail.Counting2 = c2;
                }

                if (item["Counting3"] is JsonElement jsC3 && jsC3.TryGetDouble(out double c3))
                {
                    detail.Counting3 = c3;
                }

                if (item["SystemCount"] is JsonElement jsSys && jsSys.TryGetDouble(out double sys))
                {
                    detail.SystemCount = sys;
                }

                // BatchNo is only taken from a JSON string, so a null or missing value leaves the
                // current batch number.
                if (item["BatchNo"] is JsonElement jsBatch && jsBatch.ValueKind == JsonValueKind.String)
                {
                    detail.BatchNo = jsBatch.GetString();
                }
                
                // Extract ParentGood as ITreeNode
                int parentGoodId = 0;
                
                // Try to get ParentGood ID from ViewModel
                if (item.TryGetValue("ParentGoodID", out var pGoodIdObj) && 
                    pGoodIdObj is JsonElement pGoodIdElement && 
                    pGoodIdElement.ValueKind == JsonValueKind.Number && 
                    pGoodIdElement.TryGetInt32(out int pGoodIdValue) && 
                    pGoodIdValue > 0)
                {
                    // The parent good is resolved the same way as the good: a positive numeric
                    // "ParentGoodID" wins over the nested "ParentGood" object's ID.
                    parentGoodId = pGoodIdValue;
                }
                // Try to get from ParentGood object
                else if (item.TryGetValue("ParentGood", out var pGoodObj) && 
                         pGoodObj is JsonElement pGoodElement && 
                         pGoodElement.ValueKind == JsonValueKind.Object && 
                         pGoodElement.TryGetProperty("ID", out JsonElement pGoodIdProperty) &&
                         pGoodIdProperty.ValueKind == JsonValueKind.Number && 
                         pGoodIdProperty.TryGetInt32(out int pGoodPropertyId) && 
                         pGoodPropertyId > 0)
                {
                    parentGoodId = pGoodPropertyId;
                }
                
                // Load ParentGood IGoodNode if ID found
                if (parentGoodId > 0)
                {
                    // The parent is loaded as IGoodNode, while Good above is loaded as IGood.
                    detail.ParentGood = await CInvAdjustItem.GetAsync<IGoodNode>(parentGoodId);
                }
                

                // New details, or any row sent without an ID, are added to Items. Matched existing
                // items are already in the collection and are changed in place.
                if (detail.IsNew || id == 0)
                {
                    xInvAdjust.Items.Add(detail);
                }
            }

            // Nothing is persisted here; the caller saves the returned adjustment.
            return xInvAdjust;
        }
        finally
        {
            doc.Dispose();
        }
    }
    
    


    #endregion

    #region Convert BOM

    /// <summary>
    /// Returns the filter form for the bill-of-materials side view: the fields are added and reset,
    /// the controls are built, and the given filter values are applied to the built controls.
    /// </summary>
    public IFormFieldContainer GetBOMs(ViewModel? xFiltersValue = null)
    {
        IFormFieldContainer result = new FormFieldCollection().AddBomSideView().Reset();
        result.BuildControls();

        if (xFiltersValue != null)
        {
            result.SetValues(xFiltersValue!);
        }

        return result;
    }

    /// <summary>
    /// The parameter is nullable, but many members such as xBom.GoodID and
    /// xBom.UnitName are read without '?', so a null bill throws. Callers must pass an instance.
    /// </summary>
    public ViewModel ConvertBomToViewModel(CBOM? xBom)
    {
        // UnitID and Unit.ID fall back to different goods. For example, with no unit set,
        // Good.UnitID 3 and DetailGood.UnitID 5 give UnitID 3 but Unit.ID 5. When UseBarcode is
        // off, Batch and DetailBatch are empty ViewModels, which ConvertViewModelToBom reads back
        // as batch ID 0.
        var result = new ViewModel()
                     {
                         { "ID", xBom?.ID ?? 0 },
                         { "BarcodeText", xBom?.BarcodeText ?? "" },
                         { "GoodName", xBom?.GoodCodeText ?? "" },
                         { "GoodID", xBom?.GoodID ?? 0 },
                         {
                             "Good", new ViewModel()
                                     {
                                         { "ID", xBom.GoodID },
                                         { "Code", xBom.Good?.Code.ToString() },
                                         {
                                             "CodeName", xBom.Good?.CodeName
                                         },
                                         {
                                             "Name", xBom.Good?.Name
                                         },
                                         { "IsLeaf", true }
                                     }
                         },
                         {
                             "Batch", CGoodMgr.Instance().UseBarcode
                                          ? new ViewModel()
                                            {
                                                { "ID", xBom.Batch?.ID },
                                                {
                                                    "BatchNo", xBom.Batch?.BatchNo ?? ""
                                                },
                                                {
                                                    "Barcode", xBom.Batch?.Barcode ?? ""
                                                }
                                            }
                                          : new ViewModel()
                         },
                         {
                             "Qty", xBom?.Qty ?? 0d
                         },
                         {
                             "UnitName", xBom.UnitName ?? xBom?.Good?.UnitName
                         },
                         {
                             "UnitID", !(xBom.Unit?.ID > 0) ? (xBom?.Good?.UnitID ?? 0) : xBom.Unit?.ID
                         },
                         {
                             "Unit", new ViewModel()
                                     {
                                         {
                                             "ID",        !(xBom.Unit?.ID > 0) ? (xBom?.DetailGood?.UnitID ?? 0) : xBom.Unit?.ID
                                         },
                                         {
                                             "Name", xBom.UnitName ?? xBom.DetailGood?.UnitName
                                         }
                                     }
                         },
                         {
                             "DetailBarcodeText", xBom?.DetailBarcodeText ?? ""
                         },
                         {
                             "DetailGoodName", xBom?.DetailGoodCodeText ?? ""
                         },
                         {
                             "DetailGoodID", xBom?.DetailGoodID ?? 0
                         },
                         {
                             "DetailGood", new ViewModel()
                                           {
                                               { "ID", xBom.DetailGoodID },
                                               {
                                                   "Code", xBom.DetailGood?.Code.ToString()
                                               },
                                               {
                                                   "CodeName", xBom.DetailGood?.CodeName
                                               },
                                               {
                                                   "Name", xBom.DetailGood?.Name
                                               },
                                               { "IsLeaf", true },
                                               {
                                                   "Unit", new ViewModel
                                                           {
                                                               { "ID", xBom?.DetailGood?.UnitID ?? 0 },
                                                               {
                                                                   "Name", xBom.DetailGood?.UnitName
                                                               }
                                                           }
                                               },
                                           }
                         },
                         {
                             "DetailBatch", CGoodMgr.Instance().UseBarcode
                                                ? new ViewModel()
                                                  {
                                                      { "ID", xBom.DetailBatch?.ID },
                                                      {
                                                          "BatchNo", xBom.DetailBatch?.BatchNo ?? ""
                                                      },
                                                      {
                                                          "Barcode", xBom.DetailBatch?.Barcode ?? ""
                                                      }
                                                  }
                                                : new ViewModel()
                         }
                     };
        // Both goods are marked IsLeaf true, and their IDs appear twice: top-level as
        // GoodID/DetailGoodID and inside the nested objects.
        return result;
    }

    /// <summary>
    /// Validates new or changed bills, deletes the removed ones, then saves the changed ones.
    /// Everything runs in one session committed once. The result is always true plus the number of
    /// bills saved; deleted bills are not counted.
    /// </summary>
    public async Task<Tuple<bool, int>> SaveBOMList(List<CBOM> xbomList, List<CBOM> xDeletedList)
    {
        var dbs = new DBSession();
        try
        {
            int i = 0;
            foreach (var bom in xbomList)
            {
                // A batch ID of 0 clears the batch reference before validation and saving, so the
                // bill is stored without a batch. DetailBatch is handled the same way below.
                if (bom.BatchID == 0)
                {
                    bom.Batch = null!;
                }

                if (bom.DetailBatchID == 0)
                {
                    bom.DetailBatch = null!;
                }


                if (bom.IsNew || bom.IsDirty())
                {
                    // Validate receives the whole list, so each new or changed bill is checked
                    // alongside the others. Unchanged bills are not validated.
                    bom.Validate(xbomList);
                }

                i++;
            }

            // Deletes are issued on the same session before any save.
            foreach (var bom in xDeletedList)
            {
                await bom?.DeleteAsync(dbs);
            }

            int actionCount = 0;
            foreach (var bom in xbomList)
            {
                // Unchanged stored bills are skipped and not counted. For example, five bills with
                // two new and one edited give an actionCount of 3.
                if (!bom.IsNew && !bom.IsDirty())
                {
                    continue;
                }

                bom.Save(dbs);
                actionCount++;
            }

            // The single commit covers every delete and save issued above; an exception before it
            // skips the commit.
            await dbs.CommitAsync();
            return new Tuple<bool, int>(true, actionCount);
        }
        catch (Exception e)
        {
            // Only the message is carried into the new exception, so callers see a plain Exception
            // rather than the original type.
            throw new Exception(e.Message);
        }
        finally
        {
            // The session is closed whether the save succeeded or threw, but only if it is still
            // open.
            if (dbs.Session.IsOpen)
            {
                await dbs.CloseAsync();
            }
        }
    }

    /// <summary>
    /// Builds an unsaved bill from client data: a new one, or for an ID the stored bill, changed, so
    /// that the save sees the edit. Each nested reference is loaded by its ID, and a missing or empty
    /// ID loads with 0.
    /// </summary>
    public async Task<CBOM> ConvertViewModelToBom(ViewModel xModel)
    {
        var result = new CBOM();
        // For a positive ID the stored bill replaces the new instance, and every following step
        // overwrites its references.
        if ((xModel["ID"]?.ToString() ?? "0").ToInt() > 0)
        {
            result = await CBOM.GetAsync<CBOM>((xModel["ID"]?.ToString() ?? "0").ToInt());
        }

        if (xModel["Good"] != null)
        {
            // GetProperty throws when the good object lacks "ID". The batch blocks below use
            // TryGetProperty instead.
            var goodModel = JsonDocument.Parse($"{xModel["Good"]}").RootElement;
            int goodId = !$"{goodModel.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{goodModel.GetProperty("ID")}") : 0;
            result.Good = await CBOM.GetAsync<IGood>(goodId);
        }

        if (xModel["Batch"] != null)
        {
            // An empty batch object (batches off) reads as no batch.
            JsonDocument.Parse($"{xModel["Batch"]}").RootElement.TryGetProperty("ID", out var batchIdElement);
            // When "ID" is absent, the default element formats as an empty string, which gives
            // batchId 0.
            int batchId = !$"{batchIdElement}".Empty() ? Convert.ToInt32($"{batchIdElement}") : 0;
            result.Batch = await CBOM.GetAsync<CBatch>(batchId);
        }

        // A null Qty becomes 1, so a bill without a quantity gets 1.0. Any present value must
        // convert to a double or the call throws.
        result.Qty = Convert.ToDouble($"{xModel["Qty"] ?? 1}");


        if (xModel["Unit"] != null)
        {
            var unitModel = JsonDocument.Parse($"{xModel["Unit"]}").RootElement;
            int unitId = !$"{unitModel.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{unitModel.GetProperty("ID")}") : 0;
            // As with the good, an empty ID loads the unit with 0.
            result.Unit = await CBOM.GetAsync<CGoodUnit>(unitId);
        }
        
        if (xModel["DetailGood"] != null)
        {
            var detailGoodModel = JsonDocument.Parse($"{xModel["DetailGood"]}").RootElement;
            int detailGoodId =
                !$"{detailGoodModel.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{detailGoodModel.GetProperty("ID")}") : 0;
            // The detail good is handled like the good: a missing "ID" member throws, and an empty
            // value loads with 0.
            result.DetailGood = await CBOM.GetAsync<IGood>(detailGoodId);
        }

        if (xModel["DetailBatch"] != null)
        {
            // DetailBatch follows the Batch rule: an empty object, as sent when barcodes are off,
            // loads with ID 0.
            JsonDocument.Parse($"{xModel["DetailBatch"]}").RootElement.TryGetProperty("ID", out var detailBatchIdElement);
            int detailBatchId =
                !$"{detailBatchIdElement}".Empty() ? Convert.ToInt32($"{detailBatchIdElement}") : 0;
            result.DetailBatch = await CBOM.GetAsync<CBatch>(detailBatchId);
        }

        // The bill is returned unsaved; SaveBOMList persists it.
        return result;
    }

    #endregion

    #region Convert GoodTurn

    /// <summary>
    /// Same steps as GetBOMs, for the good-turn side view: the fields are added and reset, the
    /// controls are built, then the filter values are applied.
    /// </summary>
    public IFormFieldContainer GetGoodTurnList(ViewModel? xFiltersValue = null)
    {
        IFormFieldContainer result = new FormFieldCollection().AddGoodTurnSideView().Reset();
        result.BuildControls();

        if (xFiltersValue != null)
        {
            result.SetValues(xFiltersValue!);
        }

        return result;
    }

    /// <summary>
    /// Flattens one stock-movement row. Every field but DocType has a default, so a null row gives
    /// zeros, empty strings and false, with DocType null.
    /// </summary>
    public ViewModel ConvertGoodTurnToViewModel(CGoodTurn xGoodTurn)
    {
        var result = new ViewModel()
                     {
                         {
                             "AmountIn", xGoodTurn?.AmountIn ?? 0
                         },
                         {
                             "AmountOut", xGoodTurn?.AmountOut ?? 0
                         },
                         {
                             "UnitAmountIn", xGoodTurn?.UnitAmountIn ?? 0
                         },
                         {
                             "UnitAmountOut", xGoodTurn?.UnitAmountOut ?? 0
                         },
                         {
                             "OldAmount", xGoodTurn?.OldAmount ?? 0
                         },
                         {
                             "OldRemain", xGoodTurn?.OldRemain ?? 0
                         },
                         {
                             "OldUnitAmount", xGoodTurn?.OldUnitAmount ?? 0
                         },
                         {
                             "RemainAmount", xGoodTurn?.RemainAmount ?? 0
                         },
                         {
                             "RemainUnitAmount", xGoodTurn?.RemainUnitAmount ?? 0
                         },
                         {
                             "StockId", xGoodTurn?.StockId ?? 0
                         },
                         {
                             "StockName", xGoodTurn?.StockName ?? ""
                             
                         },
                         {
                             "StockCode", xGoodTurn?.StockCode ?? ""
                         },
                         {
                             "UnitID", xGoodTurn?.UnitID ?? 0
                         },
                         {
                             "UnitName", xGoodTurn?.UnitName ?? ""
                         },
                         {
                             "GoodCode", xGoodTurn?.GoodCode ?? ""
                         },
                         {
                             "GoodID", xGoodTurn?.GoodID ?? 0
                         },
                         {
                             "GoodCodeName", xGoodTurn?.GoodCodeName ?? ""
                         },
                         {
                             "GoodName", xGoodTurn?.GoodName ?? ""
                         },
                         {
                             "GoodComments", xGoodTurn?.GoodComments ?? ""
                         },
                         {
                             "GoodLocationTitle", xGoodTurn?.GoodLocationTitle ?? ""
                         },
                         {
                             "GoodWeight", xGoodTurn?.GoodWeight ?? 0
                         },
                         {
                             "ExpireDate", xGoodTurn?.ExpireDate ?? ""
                         },
                         {
                             "ExpireMDate", xGoodTurn?.ExpireMDate ?? ""
                         },
                         {
                             "HasExpireDate", xGoodTurn?.HasExpireDate ?? false
                         },
                         {
                             "Barcode", xGoodTurn?.Barcode ?? ""
                         },
                         {
                             "BatchID", xGoodTurn?.BatchID ?? 0
                         },
                         {
                             "BatchName", xGoodTurn?.BatchName ?? ""
                         },
                         {
                             "BatchNo", xGoodTurn?.BatchNo ?? ""
                         },
                         {
                             "DocDate", xGoodTurn?.DocDate ?? ""
                         },
                         {
                             "DocID", xGoodTurn?.DocID ?? 0
                         },
                         {
                             "DocKindTitle", xGoodTurn?.DocKindTitle ?? ""
                         },
                         {
                             "DocNoSt", xGoodTurn?.DocNoSt ?? ""
                         },
                         {
                             "DocTypeTitle", xGoodTurn?.DocTypeTitle ?? ""
                         },
                         {
                             "DocType", xGoodTurn?.DocType
                         },
                         {
                             "DocNo", xGoodTurn?.DocNo ?? ""
                         },
                         {
                             "Dsc", xGoodTurn?.Dsc ?? ""
                         },
                         {
                             "InvDocStatusTitle", xGoodTurn?.InvDocStatusTitle ?? ""
                         },
                         {
                             "QtyIn", xGoodTurn?.QtyIn ?? 0
                         },
                         {
                             "QtyOut", xGoodTurn?.QtyOut ?? 0
                         },
                         {
                             "QtyStatus", xGoodTurn?.QtyStatus ?? 0
                         },
                         {
                             "SecondaryQtyTitle", xGoodTurn?.SecondaryQtyTitle ?? ""
                         },
                         {
                             "Remain", xGoodTurn?.Remain ?? 0d
                         },
                         {
                             "Taged", xGoodTurn?.Taged ?? false
                         },
                         {
                             "Title", xGoodTurn?.Title ?? ""
                         },
                         {
                             "PackCountIn", xGoodTurn?.PackCountIn ?? 0
                         },
                         {
                             "PackCountOut", xGoodTurn?.PackCountOut ?? 0
                         },
                         {
                             "RemainPackCount", xGoodTurn?.RemainPackCount ?? 0
                         }
                     };
        return result;
    }

    #endregion
    
    /// <summary>
    /// Returns the first non-empty related key found for the lookup's factory, or "" when the
    /// lookup or its factory is null.
    /// </summary>
    public string GetRelatedKeyToFactory(LookupInfo xLookupInfo)
    {
        if (xLookupInfo?.Factory == null)
            return "";

        string relatedKey = "";

        // The kernel repository is asked first and the good repository second. A key returned by
        // an earlier one wins, even if this repository would also match.
        relatedKey = _kernelRepository.GetRelatedKeyToFactory(xLookupInfo);
        if (!relatedKey.Empty())
            return relatedKey;

        relatedKey = _goodRepository.GetRelatedKeyToFactory(xLookupInfo);
        if (!relatedKey.Empty())
            return relatedKey;


        // "InvDocType" is only returned when neither repository above claimed the factory; any
        // other factory falls through to "".
        if (xLookupInfo.Factory is CInvDocTypeFactory)
            relatedKey = "InvDocType";


        return relatedKey;
    }
}
