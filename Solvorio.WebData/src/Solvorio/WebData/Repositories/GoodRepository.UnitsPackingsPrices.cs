/*
 * Repository methods for good units, packings, batches and sale price formulas. They load and save
 * the domain objects and convert them to and from ViewModel dictionaries, so a saved entity
 * usually flows ViewModel → ConvertViewModelTo... → Save..., and a read flows Get... →
 * Convert...ToViewModel. Most synchronous domain calls are wrapped in CalrenorOther.RunAsync. An
 * ID of 0 generally means "new": the Get methods then return a fresh unsaved instance rather than
 * querying. Behaviour also depends on shared settings read from CGoodMgr.Instance(), AppConfig and
 * Param.
 */
using System.Collections;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Sale;
using Solvorio.Inventory;
using Solvorio.Market;
using Solvorio.Resource;
using Solvorio.TaxBook;
using Solvorio.TaxGov;

using System.Text.Json;

namespace Solvorio.WebData.Repositories
{
  public partial class GoodRepository: IGoodRepository
  {

    #region Good
    /// <summary>
    /// Validates and saves a good inside RunAsync and returns the same instance. The extra checks
    /// run only when the node has a CGood business object. When the unit name matches either of the
    /// two kilogram spellings, Weight is forced to 1 before the save.
    /// </summary>
    public Task<IGoodNode> SaveGood(IGoodNode xGood)
    {


      return CalrenorOther.RunAsync <IGoodNode>(() =>
     {
       xGood?.Validate();
       if ((CGood) xGood.BizRef != null)
       {
         // The duplicate batch/barcode check runs only when batches or barcodes are enabled.
         if (CGoodMgr.Instance().UseBatch || CGoodMgr.Instance().UseBarcode)
         {
           IList<IGood>? xDupGood;
           ((CGood)xGood.BizRef).ValidateBatches(out xDupGood);
           // Any good reported as already using one of these barcodes aborts the save before
           // anything is written.
           if ((xDupGood?.Count ?? 0) > 0) throw new Exception("بارکد داده شده در کالاهاي زير استفاده شده است".Translate());
         }
         //validations for UnitName=='کیلو گرم'
         if (((CGood)xGood.BizRef).Weight != 1 && (((CGood)xGood.BizRef).UnitName.CalrenorEqual("كيلو گرم") || ((CGood)xGood.BizRef).UnitName.CalrenorEqual("كيلو")))
           ((CGood)xGood.BizRef).Weight = 1;
       }
       // Save runs only after Validate and the weight adjustment; if either check throws, nothing
       // is persisted.
       xGood?.Save();
       return xGood;

     });


    }
    #endregion

    #region GoodUnit
    /// <summary>
    /// Same validate-then-save pattern as SaveGood; a null input completes with null.
    /// </summary>
    public Task<CGoodUnit> SaveGoodUnit(CGoodUnit xGoodUnit)
    {
      return CalrenorOther.RunAsync<CGoodUnit>(() =>
     {
       xGoodUnit?.Validate();
       xGoodUnit?.Save();
       return xGoodUnit;
     });
    }

    /// <summary>
    /// نمایش لیست واحد های شمارش
    /// </summary>
    /// <param name="GoodID"></param>
    /// <param name="GetPackings"></param>
    /// <param name="Name"></param>
    /// <returns></returns>
    public Task<IList<ViewModel>> GetGoodUnits(int GoodID = 0, bool GetPackings = false, string Name= "", bool GetUnitListWithPackings =false)
    {
      // Returns packings first, then units, in one list, both filtered by a Name prefix. Example:
      // GetPackings=true with GetUnitListWithPackings=true gives packings (optionally of one good)
      // followed by all matching units. GetPackings=false gives only units, and GoodID is ignored.
      return CalrenorOther.RunAsync<IList<ViewModel>>(() =>
      {
        var cnd = "";
        var joinStr = "";
        List<ViewModel> xvMGUList = new List<ViewModel>();
        if (GetPackings)
        {
          if (GoodID != 0)
          {
            // GoodID 0 adds no good filter, so packings of every good are returned.
            cnd += Condition.MakeNumeric("{0}.PackingGood", GoodID);
          }
          cnd = Condition.Merge(cnd, Condition.MakeStartsWith("{0}.Name", Name));
          xvMGUList = CPacking.GetList(new QueryParam() { Condition = cnd }).Select(x=> ConvertPackingToViewModel(x)).ToList();

        }
        if (!GetPackings || GetUnitListWithPackings)
        {
          // cnd is rebuilt here so the packing's PackingGood filter never applies to units.
          cnd = Condition.MakeStartsWith("{0}.Name", Name);
          xvMGUList.AddRange(CGoodUnit.GetList(new QueryParam() { Condition = cnd }).Select(x => ConvertGoodUnitToViewModel(x)).ToList());

        }
        return xvMGUList;
      });
    }
    /// <summary>
    /// حذف واحد شمارش
    /// </summary>
    /// <param name="xID"></param>
    /// <returns></returns>
    public async Task<bool> DeleteGoodUnit(int xID)
    {
      // GetGoodUnit returns a new unsaved CGoodUnit for ID 0, so for 0 the null check passes,
      // DeleteAsync is still invoked on that instance, and true is returned.
      var goodUnit = await this.GetGoodUnit(xID);
      if (goodUnit == null) return false;
      await goodUnit?.DeleteAsync();
      return true;
    }

    public async Task<CGoodUnit> GetGoodUnit(int xId = 0)
    {
      // ID 0 yields a blank instance for creating a unit; otherwise the ID is concatenated into
      // the lookup condition.
      return xId == 0 ? new CGoodUnit() : await CGoodUnit.GetAsync<CGoodUnit>("{0}.ID=" + xId); 
    }

    public ViewModel ConvertGoodUnitToViewModel(CGoodUnit a)
    {
      // IsPacking=false lets callers tell units apart from packings in the mixed list built by
      // GetGoodUnits.
      var xModel = new ViewModel()
      {
        { "ID", a?.ID ?? 0 },
        { "Name", a.Name ?? "" },
        { "IsPacking", false }
      };
      // IranCode is exposed only when the tax-government setting is on.
      if(AppConfig.Instance(false).UseTaxGov)
        xModel["IranCode"] = a.IranCode;
      return xModel;
    }

    public CGoodUnit ConvertViewModelToGoodUnit(CGoodUnit xGoodUnit, ViewModel xModel)
    {
      xGoodUnit.Name = $"{xModel["Name"]}".CalrenorPersianCharNormalization();
      // A null IranCode becomes 0. An empty or non-numeric value makes long.Parse throw a
      // FormatException.
      xGoodUnit.IranCode = long.Parse($"{xModel["IranCode"] ?? "0"}");
      return xGoodUnit;
    }


    #endregion

    #region GoodPacking

    public async Task<CPacking> GetGoodPacking(int xId = 0)
    {
      return xId == 0 ? new CPacking() : await CGoodUnit.GetAsync<CPacking>("{0}.ID=" + xId);
    }

    /// <summary>
    /// When GetPackingRelatedToGood is false, every packing is returned and neither cnd nor GoodID
    /// is used. Otherwise the packings attached to the CSibGood with that ID are returned, or an
    /// empty list when that good is not found.
    /// </summary>
    public Task<IList<CPacking>> GetGoodPackings(string cnd = "", int GoodID = 0, bool GetPackingRelatedToGood = false)
    {
      return CalrenorOther.RunAsync(() =>
      {
        cnd = Condition.Merge(cnd);



        if (!GetPackingRelatedToGood)
          return CPacking.GetList();
        var xSibGoodItem= CPacking.GetX<Solvorio.SibGood.CSibGood>("{0}.ID=" + GoodID.ToString());
        if (xSibGoodItem == null || xSibGoodItem.Packings?.Count <= 0) return new List<CPacking>();
        return xSibGoodItem.Packings?.ToList();
      });
    }
    public Task<CPacking> SaveGoodPacking(CPacking xPacking)
    {
      return CalrenorOther.RunAsync(() =>
      {
        // Same validate-then-save pattern as the other Save methods.
        xPacking?.Validate();
        xPacking?.Save();
        return xPacking;
      });
    }

    /// <summary>
    /// حذف بسته بندی
    /// </summary>
    /// <param name="xID"></param>
    /// <returns></returns>
    public async Task<bool> DeleteGoodPacking(int xID)
    {
      // Mirrors DeleteGoodUnit, including the case where ID 0 gets a fresh instance rather than
      // null.
      var goodPacking = await this.GetGoodPacking(xID);
      if (goodPacking == null) return false;
      await goodPacking?.DeleteAsync();
      return true;
    }


    /// <summary>
    /// The list form is flat and marked IsPacking=true so it can be merged with units. The detail
    /// form adds the packing good's name and a nested ViewModel with its ID, Name and CodeName. The
    /// detail form reads xModel.ID directly, so it needs a non-null packing.
    /// </summary>
    public ViewModel? ConvertPackingToViewModel(CPacking xModel, bool xIsList =true)
    {
      ViewModel xvM = null;
      if (xIsList)
      {
        xvM = new ViewModel
      {
        { "ID", xModel?.ID ?? 0 },
        { "Name", xModel?.Name ?? "" },
        { "Qty", xModel?.Qty ?? 0 },
        { "QtyInVase", xModel?.QtyInVase ?? 0 },
        { "VaseInPack", xModel?.VaseInPack ?? 0},
        { "IsPacking", true }
      };
      }
      else
      {
        xvM = new ViewModel
        {
          { "ID", xModel.ID },
          { "Name", xModel.Name ?? "" },
          { "QtyInVase", xModel?.QtyInVase ?? 0},
          { "Qty", xModel?.Qty ?? 0 },
          { "VaseInPack", xModel?.VaseInPack ?? 0},
          { "PackingGoodName", xModel?.PackingGood?.Name ?? ""},
          { "PackingGood", new ViewModel() { { "ID", xModel.PackingGood?.ID ?? 0 }, { "Name", xModel.PackingGood?.Name ?? "" }, { "CodeName", xModel.PackingGood?.CodeName ?? "" } } }
        };
      }
      return xvM;
    }


    /// <summary>
    /// ID, QtyInVase and VaseInPack are overwritten only when the parsed value is above 0. For
    /// example, a QtyInVase of "0" keeps the packing's current value. Non-numeric text makes
    /// Convert.ToInt32 throw, and Qty is not read here.
    /// </summary>
    public async Task<CPacking?> ConvertViewModelToGoodPacking(CPacking xPacking, ViewModel xModel)
    {
      xPacking.Name = $"{xModel["Name"]}".CalrenorPersianCharNormalization(); 
      if (Convert.ToInt32($"{xModel["ID"]?.ToString() ?? "0"}") > 0)
        xPacking.ID = Convert.ToInt32($"{xModel["ID"]?.ToString() ?? "0"}");
      if (Convert.ToInt32($"{xModel["QtyInVase"]?.ToString() ?? "0"}") > 0)
        xPacking.QtyInVase = Convert.ToInt32($"{xModel["QtyInVase"]?.ToString() ?? "0"}");
      if (Convert.ToInt32($"{xModel["VaseInPack"]?.ToString() ?? "0"}") > 0)
        xPacking.VaseInPack = Convert.ToInt32($"{xModel["VaseInPack"]?.ToString() ?? "0"}");

      // The PackingGood value is stringified and parsed as JSON. If it lacks an "ID" property,
      // GetProperty throws KeyNotFoundException.
      var good = xModel["PackingGood"] == null ? null : JsonDocument.Parse($"{xModel["PackingGood"]}")?.RootElement;
      int id = $"{good?.GetProperty("ID")}".Empty() ? 0 : Convert.ToInt32($"{good?.GetProperty("ID")}");
      // An ID of 0 clears PackingGood. Otherwise the good node is loaded and its BizRef is cast to
      // IGood.
      xPacking.PackingGood = id > 0 ? (IGood)(await CPacking.GetAsync<IGoodNode>(id))?.BizRef : null;

      return xPacking;
    }
    #endregion

    #region GoodBatch

    /// <summary>
    /// All checks run before any merge: the good ID is positive, both batches exist and belong to
    /// that good, and they differ. The returned value is the destination object loaded before the
    /// merge, not re-read afterwards.
    /// </summary>
    public async Task<CBatch> MergeGoodBatch(int xGoodID, int xSourceBarcodeID, int xDestBarcodeID)
    {
      if(!(xGoodID > 0)) throw new Exception(ResourceMgr.Instance().GetString(" کالا نامشخص است"));
      var source = await CBatch.GetXAsync<CBatch>(xSourceBarcodeID);
      if(source == null || source.GoodID != xGoodID) throw new Exception(ResourceMgr.Instance().GetString("باركد مبدا نامعتبر است"));
      var dest = await CBatch.GetXAsync<CBatch>(xDestBarcodeID);
      if(dest == null || dest.GoodID != xGoodID || dest.ID == source.ID) throw new Exception(ResourceMgr.Instance().GetString("باركد مقصد نامعتبر است"));
      return await CalrenorOther.RunAsync(() =>
      {
        try
        {
          CGoodMgr.MergeGoodBarcodes(xSourceBarcodeID,xDestBarcodeID);
        }
        catch(Exception e)
        {
          // Only the message is carried over; the original exception type and stack trace are not
          // kept.
          throw new Exception(e.Message); 
        }
        return dest;
      });
    }

    /// <summary>
    /// The flat fields are always filled. When xGetGood is set and the batch has a Good, the
    /// matching good node is looked up by BizRef.ID, first with the sale factory's node type and
    /// then, only if that returns null, with the inventory node type.
    /// </summary>
    public async Task<ViewModel> ConvertBatchToViewModel(CBatch a, bool xGetGood = false)
    {
      var model =  new ViewModel
      {
        { "ID", a.ID },
        { "Barcode", a.Barcode},
        { "GoodID", a.GoodID },
        { "ExpireDate", a.ExpireDate },
        { "ExpireMDate", a.ExpireMDate },
        { "DisplayExpireDate", a.DisplayExpireDate },
        { "BatchNo", a.BatchNo },
        { "Name", a.Name }
      };
      if (xGetGood && a.Good != null)
      {
        var cnd = Condition.MakeNumeric("{0}.BizRef.ID",a.GoodID);
        IGoodLeaf good;
        good = (IGoodLeaf)(await CGood.GetXAsync(CSaleMgr.GoodFactory.NodeType, cnd) as IGoodNode);
        good ??= (IGoodLeaf)(await CGood.GetXAsync(CInventoryMgr.GoodFactory.NodeType, cnd) as IGoodNode);
        good ??= (IGoodLeaf)(await CGood.GetXAsync(CSaleMgr.GoodFactory.NodeType, cnd) as IGoodNode);
        // The result is passed on as found, so it may be null if no node type matched.
        model["Good"] = ConvertGoodToViewModel(good, false, null, false, false);
      }
      return model;
    }

    /// <summary>
    /// The linked good is read from the "BizRefID" property of the Good JSON, unlike packings,
    /// which read "ID". The batch ID is taken only when it is above 0.
    /// </summary>
    public async Task<CBatch> ConvertViewModelToBatch(CBatch xBatch, ViewModel xModel)
    {
      xBatch.Name = $"{xModel["Name"]}".CalrenorPersianCharNormalization();
      xBatch.BatchNo = $"{xModel["BatchNo"]}".CalrenorPersianCharNormalization();
      xBatch.ExpireDate = $"{xModel["ExpireDate"]}".CalrenorPersianCharNormalization();
      xBatch.ExpireMDate = $"{xModel["ExpireMDate"]}".CalrenorPersianCharNormalization();

      var good = xModel["Good"] == null ? null : JsonDocument.Parse($"{xModel["Good"]}")?.RootElement;
      int goodID = $"{good?.GetProperty("BizRefID")}".Empty() ? 0 : Convert.ToInt32($"{good?.GetProperty("BizRefID")}");
      xBatch.Good = await CPersistable.GetAsync<CGood>(goodID);
      if (Convert.ToInt32($"{xModel["ID"]?.ToString() ?? "0"}") > 0)
        xBatch.ID = Convert.ToInt32($"{xModel["ID"]?.ToString() ?? "0"}");
      return xBatch;
    }

    #endregion

    #region SalePriceHead

    public Task<CSalePrice> GetDefaultSalePrice()
    {
      int xDefaultID = CGoodMgr.Instance().DefaultSalePriceID;
      // A DefaultSalePriceID of 0 means no default formula, so the task completes with null.
      if (xDefaultID == 0) return Task.FromResult<CSalePrice>(null);
      return CSalePrice.GetAsync<CSalePrice>(xDefaultID);
    }

    public async Task<CSalePrice> GetSalePrice(int xID, int xCustomerID=0)
    {
      // A customer ID takes precedence: the formula assigned to that customer is loaded, and xID
      // is ignored. When the customer has no assignment, the lookup uses ID 0.
      if (xCustomerID != 0)
      {
        var salePrice = CCustomerSalePrice.GetSalePrice(await _personRepository.GetCustomer(xCustomerID));
        return await CSalePrice.GetXAsync<CSalePrice>(salePrice?.ID ?? 0);
      }
      // Without a customer, ID 0 gives a blank formula for creation.
      return xID ==0? new CSalePrice() : await CSalePrice.GetXAsync<CSalePrice>(xID);
    }

    /// <summary>
    /// حذف فرمول قیمت فروش در صورت عدم استفاده از آن فروش کالا 
    /// </summary>
    /// <param name="xSalePriceID"></param>
    /// <returns></returns>
    public async Task<bool> DeleteSalePrice(int xSalePriceID)
    {
      // Returns false only for ID 0. Any other ID returns true, even when no formula was found and
      // nothing was deleted.
      if (xSalePriceID == 0) return false;
      var xSalePrice = await CSalePrice.GetXAsync<CSalePrice>(xSalePriceID);
      xSalePrice?.Delete();
      return true;
    }

    /// <summary>
    /// تبدیل فرمول قیمت فروش به پیشفرض
    /// </summary>
    /// <param name="xID"></param>
    /// <returns></returns>
    public async Task<bool> SetDefaultSalePrice(int xID)
    {
      var salePrice = await CSalePrice.GetXAsync<CSalePrice>(xID);
      // Returns false when the formula does not exist; otherwise it marks the formula as default
      // using its own ID.
      if (salePrice == null) return false;
      return await CalrenorOther.RunAsync(() =>
      {
        salePrice?.SetAsDefault(salePrice.ID);
        return true;
      });
    }

    /// <summary>
    /// ذخیره فرمول قیمت فروش
    /// </summary>
    /// <param name="xisDefault"></param>
    /// <param name="xCopySalePriceID"></param>
    /// <param name="xRatio"></param>
    /// <param name="xFromDate"></param>
    /// <param name="xSalePrice"></param>
    /// <returns></returns>
    public async Task<CSalePrice> SaveSalePrice(CSalePrice xSalePrice, bool xisDefault, int xRatio, string xFromDate, string xCopyFromDate, int xCopySalePriceID)
    {
      // The copy source is loaded before the save and passed to Save as is, together with the
      // ratio and the from-dates. Save then receives the copy settings along with the default
      // flag.
      var copySalePrice =await CSalePrice.GetXAsync<CSalePrice>(xCopySalePriceID);
      await CalrenorOther.RunAsync(() =>
      {
        xSalePrice?.Save(xisDefault, copySalePrice, xRatio, xFromDate, xCopyFromDate);
      });
      return xSalePrice;
    }
    public Task<bool> SaveSalePricesItems(List<CSalePriceItem> xItems, List<CSalePriceItem> xDeletedList)
    {
      // Items to save and items to delete are handed over together in one call.
      return CSalePrice.SaveItemsAsync(xItems, xDeletedList);
    }

    #endregion

    #region GoodFormulaPriceFunctionFixes
    public Task<EDiscountType?> GetGoodDiscountType(int xSalePriceID, int xGoodID, string DocDate, int? xBatchID = null)
    {
      return CalrenorOther.RunAsync(() =>
      {
        // A transient CSalePrice carrying only the ID is built just to call the instance method;
        // it is not loaded first.
        return new CSalePrice() { ID = xSalePriceID }.GetGoodDiscountType(xGoodID, DocDate, xBatchID);
      });
    }

    public Task<double> GetGoodDiscountAmoutn(int xSalePriceID, int xGoodID, string DocDate, int? xBatchID = null)
    {
      return CalrenorOther.RunAsync(() =>
      {
        var xEDiscountType = new CSalePrice() { ID = xSalePriceID }.GetGoodDiscountType(xGoodID, DocDate, xBatchID);
        // The item's discount (a percent for a percent type, else an amount), or 0 when no item is found.
        var xSalePriceItem= new CSalePrice() { ID = xSalePriceID }.GetSalePriceItemsOrDefaultSalePriceItems(xGoodID, DocDate, xBatchID);
        return xSalePriceItem?.DiscountAmount ?? 0;
      });
    }

    /// <summary>
    /// Uses the same transient-instance pattern as the discount lookups.
    /// </summary>
    public Task<double> GetUnitPrice(int xSalePriceID, int xGoodID, string DocDate, int? xBatchID = null)
    {
      return CalrenorOther.RunAsync(() =>
      {
        return new CSalePrice() { ID = xSalePriceID }.GetUnitPrice(xGoodID, DocDate, xBatchID);
      });
    }

    public async Task<CSalePriceItem> GetSalePriceItem(int xSalePriceID, int xGoodID, string xDocDate, int? xBatchID = null)
    {
      // A null batch is treated as 0, which adds no batch filter. The "batch" alias in the
      // condition comes from the left join below.
      xBatchID ??= 0;
      string cnd = Condition.Merge(xBatchID == 0 ? "" : Condition.MakeNumeric("batch", xBatchID),
        xGoodID != 0 ? Condition.MakeNumeric("{0}.Good", $"{xGoodID}") : "");
      // With neither a batch nor a good, there is nothing to match, so the method returns null
      // without querying.
      if (cnd.Empty()) return await Task.FromResult<CSalePriceItem>(null);
      // FromDate is compared as text, with a missing FromDate read as an empty string so undated
      // items still qualify. Descending order puts the latest applicable item first. For example,
      // items dated A < B with a document date between them return the A item.
      if (!xDocDate.Empty())
        cnd = Condition.Merge(cnd, Condition.MakeLessThanOrEqual("IsNull({0}.FromDate, '')", xDocDate)) +
              "Order by {0}.FromDate desc ";
      cnd = Condition.Merge(cnd, Condition.MakeInNumeric("{0}.SalePrice", new[] { xSalePriceID }));
      // Limit 1 together with FirstOrDefault returns only the top row, or null when nothing
      // matches.
      return (await CPersistable.GetListAsync<CSalePriceItem>(new QueryParam() { Condition = cnd, Join = "left join {0}.Batch batch ", Limit = 1 }))?.FirstOrDefault() ?? null;
    }

    #endregion

    #region SalePriceItem

    public async Task<bool> UpdateSalePriceItems(int xSalePriceID, string XGoodIDs, string xFromDate, string xToDate)
    {
      // XGoodIDs is used directly as an IN list. An empty result throws, so a price update always
      // has at least one good.
      var goodList = await CGood.GetListAsync<CGood>(new QueryParam() { Condition = Condition.MakeIn("{0}.ID", XGoodIDs) });
      if (goodList == null || goodList.Count == 0) throw new Exception("كالا انتخاب نشده است");
      await CSalePrice.UpdatePriceForGoodAsync((IList)goodList, xSalePriceID, xFromDate, xToDate);
      return true;
    }
    #endregion

    #region SalePrice Convert

    public CSalePrice ConvertViewModelToSalePrice(CSalePrice xSalePrice, ViewModel xModel, int xFromSalePriceID = 0)
    {
      // Only Title and IsIdle are read. An empty IsIdle makes Convert.ToBoolean throw a
      // FormatException.
      xSalePrice.Title = $"{xModel["Title"]}".CalrenorPersianCharNormalization();
      xSalePrice.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"]}");
      return xSalePrice;
    }

    public ViewModel ConvertSalePriceToViewModel(CSalePrice a)
    {
      var xModel = new ViewModel
      {
        { "ID", a?.ID ?? 0 },
        { "Title", a?.Title ?? "" },
        { "IsActive", a?.IsActive },
        { "IsIdle", a?.IsIdle },
        { "IsDefault", a?.ID == Param.GetIntParam("DefaultSalePriceID") },
        { "Ratio", 1},
      };
      return xModel;
    }
    public async Task<CSalePriceItem> ConvertViewModelToSalePriceItem(ViewModel xModel)
    {
      var xSalePriceItem = new CSalePriceItem();

      // SalePriceHead and Good arrive as JSON text. An ID of 0 or below leaves SalePrice null, and
      // the good is read from the "ID" property.
      var xSalePriceHead = $"{xModel["SalePriceHead"]}" == "" ? null : JsonDocument.Parse($"{xModel["SalePriceHead"]}")?.RootElement;
      int id = $"{xSalePriceHead.Value.GetProperty("ID")}".Empty() ? 0 : Convert.ToInt32($"{xSalePriceHead.Value.GetProperty("ID")}");
      xSalePriceItem.SalePrice = id <= 0 ? null : await CSalePriceItem.GetAsync<CSalePrice>(id);

      var xGoodJSON = $"{xModel["Good"]}" == "" ? null : JsonDocument.Parse($"{xModel["Good"]}")?.RootElement;
      int goodID = $"{xGoodJSON.Value.GetProperty("ID")}".Empty() ? 0 : Convert.ToInt32($"{xGoodJSON.Value.GetProperty("ID")}");
      xSalePriceItem.Good = await CSalePriceItem.GetAsync<CGood>(goodID);

      // An empty UnitPrice is treated as 0 before conversion.
      xSalePriceItem.UnitPrice = Convert.ToDouble($"{(xModel["UnitPrice"]=="" ?0: xModel["UnitPrice"])}");
      xSalePriceItem.IsActive = Convert.ToBoolean($"{xModel["IsActive"]}");

      // The item keeps one discount, read by its DiscountType: a percent type keeps the ratio, another the amount.
      if (!$"{xModel["DiscountType"]}".Empty()) xSalePriceItem.DiscountType = (EDiscountType)Convert.ToInt32($"{xModel["DiscountType"]}");
      xSalePriceItem.DiscountAmount = xSalePriceItem.DiscountType == EDiscountType.Percent
        ? Convert.ToDouble($"{(xModel["DiscountRatio"] == "" ? 0 : xModel["DiscountRatio"])}")
        : Convert.ToDouble($"{(xModel["Discount"] == "" ? 0 : xModel["Discount"])}");

      // A null FromDate is stored as the text "0".
      xSalePriceItem.FromDate = $"{(xModel["FromDate"] == null ? 0 : xModel["FromDate"])}";
      return xSalePriceItem;
    }

    #endregion
  }
}
