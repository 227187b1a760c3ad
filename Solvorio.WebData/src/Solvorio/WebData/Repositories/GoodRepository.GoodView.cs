/*
 * Converts a goods tree node into a string-keyed ViewModel for the web layer, and returns null
 * when no node is given. With the list flag it builds a compact row. Otherwise it builds a full
 * detail record with account pickers and unit, tax, batch, packing and weight settings. When the
 * extra flag is also set, it appends batches, packings, stock locations, sale price items or child
 * stocks. CGoodMgr.UseSingleTree decides which node type supplies node-level settings:
 * CSibGoodNode in single-tree mode, otherwise the inventory, sale or purchase node. Feature
 * switches on CGoodMgr and AppConfig decide whether secondary-unit, batch, packing and
 * tax-authority data appear.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.SibGood;
using Solvorio.TaxGov;
using Solvorio.Tree;
using Newtonsoft.Json;
using TaxCollectData.Library;

namespace Solvorio.WebData.Repositories;

public partial class GoodRepository : IGoodRepository {
  /// <summary>
  /// The node's BizRef holds the business item behind the tree node, and most fields come from it
  /// after a type test. When the test fails, the field gets a neutral default ("", 0, -1, false or
  /// null), so every key of the chosen shape is present. The exceptions are the optional arrays
  /// added later. xGetPath matters only in list mode.
  /// </summary>
  public ViewModel ConvertGoodToViewModel(IGoodNode? xGood, bool xIsList,
    CSalePrice? defaultSalePrice = null, bool xGetx = false, bool xGetPath = false,
    bool xIsSale = false, bool xIsPurchase = false, bool xIsInventory = false) {
    // Stays null only on the early return. Both branches assign it before adding conditional keys.
    ViewModel? xOutVm = null;
    if (xGood is null)
      return xOutVm;

    ViewModel xresult;
    // List mode: a flat row for grids. Path is filled only when xGetPath is set, because otherwise
    // it stays "".
    if (xIsList) {
      xresult = new ViewModel {
        { "ID", xGood.ID },
        { "BizRefID", xGood.BizRef?.ID ?? 0 },
        { "ParentID", xGood?.Parent?.ID ?? 0 },
        { "ParentGoodName", xGood?.Parent?.Name ?? "" },
        { "Path", xGetPath ? xGood?.Path ?? "" : "" },
        { "IsLeaf", xGood.IsLeaf },
        { "IsActive", xGood.IsActive },
        { "IsIdle", xGood.IsIdle },
        { "Code", xGood.Code },
        { "UnMoveable", xGood.UnMoveable },
        { "Comments", xGood.Comments },
        { "Description", xGood.Description },
        { "LocationTitle", xGood.BizRef is IInvGood ? (xGood.BizRef as IInvGood)?.LocationTitle : "" },
        { "TechnicalCode", xGood.BizRef is IGood ? (xGood.BizRef as IGood)?.TechnicalCode : "" },
        { "UnitName", xGood.BizRef is IGood ? (xGood.BizRef as IGood)?.UnitName : "" },
        { "Barcodes", xGood.BizRef is IGood ? (xGood.BizRef as IGood)?.Barcodes : "" },
        { "UnitID", xGood.BizRef is IGood ? (xGood.BizRef as IGood)?.UnitID : 0 },
        { "SecondaryUnitID",  CGoodMgr.Instance().UseSecondaryUnit && xGood.BizRef is IGood ? (xGood.BizRef as IGood)?.SecondaryUnitID != null ? (xGood.BizRef as IGood)?.SecondaryUnitID : -1:-1},
        { "SecondaryUnitName", CGoodMgr.Instance().UseSecondaryUnit ? xGood.BizRef is IGood ? (xGood.BizRef as IGood)?.SecondaryUnitName : "" : ""},
        { "SecondaryUnitIsDefault", CGoodMgr.Instance().UseSecondaryUnit ? xGood.BizRef is CGood ? (xGood.BizRef as CGood)?.SecondaryUnitIsDefault : null : (bool?)null},
        { "Name", xGood.Name },
        { "CodeName", $"{xGood.Code} - {xGood.Name}" },
        { "PricingMethod", xGood is CInvGoodNode || CGoodMgr.UseSingleTree ? xGood is CInvGoodNode ? (xGood as CInvGoodNode)?.PricingMethod : (xGood as CSibGoodNode)?.PricingMethod : (EPricingMethod?)null },
        { "PricingMethodTitle", xGood is CInvGoodNode || CGoodMgr.UseSingleTree ? xGood is CInvGoodNode ? (xGood as CInvGoodNode)?.PricingMethodTitle : (xGood as CSibGoodNode)?.PricingMethodTitle : "" }
      };
      // SalePriceAmount and SalePriceDiscount are added only when a price list is passed and
      // BizRef is an IGood. Callers must allow these keys to be absent.
      xOutVm = xresult;
      if (defaultSalePrice != null && xGood.BizRef as IGood is IGood xgood) {
        // GetUnitPrice and GetGoodDiscountAmoutn are computed from the given price list for this
        // one good. The detail branch uses the same calls under the keys GoodPrice and
        // GoodDiscount.
        xOutVm["SalePriceAmount"] = xGood.BizRef != null ? defaultSalePrice.GetUnitPrice(xgood) : (double)0;
        xOutVm["SalePriceDiscount"] = xGood.BizRef != null ? defaultSalePrice.GetGoodDiscountAmoutn(xgood) : (double)0;
      }
    } else {
      // Each cast yields null for non-matching types, so at most one node-type view is usually
      // non-null. The field expressions below fall back through them with ?. and ??.
      var xInvNode = xGood as CInvGoodNode;
      var xSaleNode = xGood as CSaleGoodNode;
      var xPurNode = xGood as CPurchaseGoodNode;
      var xSibNode = xGood as CSibGoodNode;
      var xGoodX = xGood.BizRef as IGood;
      var xInvGoodX = xGood.BizRef as IInvGood;

      // Read once so all account and pricing fields in this record come from the same tree mode.
      var xSingleTree = CGoodMgr.UseSingleTree;

      // HasTax is taken from the good itself for a leaf. For a group node it comes from the
      // sibling node in single-tree mode. Otherwise it takes the first non-null of the inventory,
      // sale and purchase nodes, then false.
      xresult = new ViewModel {
        { "ID", xGood.ID },
        { "BizRefID", xGood.BizRef?.ID ?? 0 },
        { "ParentID", xGood?.Parent?.ID ?? 0 },
        { "ParentGoodName", xGood?.Parent?.Name ?? "" },
        { "IsLeaf", xGood.IsLeaf },
        { "IsActive", xGood.IsActive },
        { "IsIdle", xGood.IsIdle },
        { "HasTax", xGood.IsLeaf ? xGoodX?.HasTax ?? false : xSingleTree ? xSibNode?.HasTax ?? false : (bool?)xInvNode?.HasTax ?? (bool?)xSaleNode?.HasTax ?? (bool?)xPurNode?.HasTax ?? false },
        { "GoodContainName", xSingleTree ? (bool?)xSibNode?.GoodContainName : (bool?)xInvNode?.GoodContainName ?? (bool?)xSaleNode?.GoodContainName ?? (bool?)xPurNode?.GoodContainName ?? false},
        { "Code", xGood.Code },
        { "Name", xGood.Name },
        { "PricingMethod", !xSingleTree ? (EPricingMethod?)xInvNode?.PricingMethod : (EPricingMethod?)xSibNode?.PricingMethod },
        { "PricingMethodTitle", !xSingleTree ?  xInvNode?.PricingMethodTitle ?? "" : xSibNode?.PricingMethodTitle },
        { "PurchaseAccountDsc", !xSingleTree ? xPurNode?.PurchaseAccount?.DisplayName ?? "" : xSibNode?.PurchaseAccount?.DisplayName ?? "" },
        { "PurchaseAccount", new ViewModel{{"ID", !xSingleTree ?  xPurNode?.PurchaseAccount?.ID ?? 0 : xSibNode?.PurchaseAccount?.ID ?? 0 }, {"CodeName", !xSingleTree ? xPurNode?.PurchaseAccount?.CodeName ?? "" : xSibNode?.PurchaseAccount?.CodeName ?? "" }, { "ParentID",  !xSingleTree ? xPurNode?.PurchaseAccount?.Parent?.ID ?? 0 : xSibNode?.PurchaseAccount?.Parent?.ID ?? 0}}},

        { "PurchaseRejectAccountDsc", !xSingleTree ? xPurNode?.PurchaseRejectAccount?.DisplayName ?? "" : xSibNode?.PurchaseRejectAccount?.DisplayName ?? "" },
        { "PurchaseRejectAccount", new ViewModel{{"ID", !xSingleTree ?  xPurNode?.PurchaseRejectAccount?.ID ?? 0 : xSibNode?.PurchaseRejectAccount?.ID ?? 0 }, {"CodeName", !xSingleTree ? xPurNode?.PurchaseRejectAccount?.CodeName ?? "" : xSibNode?.PurchaseRejectAccount?.CodeName ?? "" }, { "ParentID",  !xSingleTree ? xPurNode?.PurchaseRejectAccount?.Parent?.ID ?? 0 : xSibNode?.PurchaseRejectAccount?.Parent?.ID ?? 0}}},

        { "SaleAccountDsc", !xSingleTree ? xSaleNode?.SaleAccount?.DisplayName ?? "" : xSibNode?.SaleAccount?.DisplayName ?? "" },
        { "SaleAccount", new ViewModel{{"ID", !xSingleTree ?  xSaleNode?.SaleAccount?.ID ?? 0 : xSibNode?.SaleAccount?.ID ?? 0 }, {"CodeName", !xSingleTree ? xSaleNode?.SaleAccount?.CodeName ?? "" : xSibNode?.SaleAccount?.CodeName ?? "" }, { "ParentID",  !xSingleTree ? xSaleNode?.SaleAccount?.Parent?.ID ?? 0 : xSibNode?.SaleAccount?.Parent?.ID ?? 0}}},

        { "SaleRejectAccountDsc", !xSingleTree ? xSaleNode?.SaleRejectAccount?.DisplayName ?? "" : xSibNode?.SaleRejectAccount?.DisplayName ?? "" },
        { "SaleRejectAccount", new ViewModel{{"ID", !xSingleTree ?  xSaleNode?.SaleRejectAccount?.ID ?? 0 : xSibNode?.SaleRejectAccount?.ID ?? 0 }, {"CodeName", !xSingleTree ? xSaleNode?.SaleRejectAccount?.CodeName ?? "" : xSibNode?.SaleRejectAccount?.CodeName ?? "" }, { "ParentID",  !xSingleTree ? xSaleNode?.SaleRejectAccount?.Parent?.ID ?? 0 : xSibNode?.SaleRejectAccount?.Parent?.ID ?? 0}}},

        { "ExpenseAccountDsc", !xSingleTree ? xInvNode?.ExpenseAccount?.DisplayName ?? "" : xSibNode?.ExpenseAccount?.DisplayName ?? "" },
        { "ExpenseAccount", new ViewModel{{"ID", !xSingleTree ? xInvNode?.ExpenseAccount?.ID ?? 0 : xSibNode?.ExpenseAccount?.ID ?? 0 }, {"CodeName", !xSingleTree ? xInvNode?.ExpenseAccount?.CodeName ?? "" : xSibNode?.ExpenseAccount?.CodeName ?? "" }, { "ParentID",  !xSingleTree ? xInvNode?.ExpenseAccount?.Parent?.ID ?? 0 : xSibNode?.ExpenseAccount?.Parent?.ID ?? 0}}},

        { "SupplyAccountDsc", !xSingleTree ? xInvNode?.SupplyAccount?.DisplayName ?? "" : xSibNode?.SupplyAccount?.DisplayName ?? "" },
        { "SupplyAccount", new ViewModel{{"ID", !xSingleTree ? xInvNode?.SupplyAccount?.ID ?? 0 : xSibNode?.SupplyAccount?.ID ?? 0 }, {"CodeName", !xSingleTree ? xInvNode?.SupplyAccount?.CodeName ?? "" : xSibNode?.SupplyAccount?.CodeName ?? "" }, { "ParentID",  !xSingleTree ? xInvNode?.SupplyAccount?.Parent?.ID ?? 0 : xSibNode?.SupplyAccount?.Parent?.ID ?? 0}}},

        { "SaleSubSbDsc", !xSingleTree ? xSaleNode?.SaleSubSb?.DisplayName ?? "" : xSibNode?.SaleSubSb?.DisplayName ?? "" },
        { "SaleSubSb", new ViewModel{{"ID", !xSingleTree ?  xSaleNode?.SaleSubSb?.ID ?? 0 : xSibNode?.SaleSubSb?.ID ?? 0}, {"CodeName", !xSingleTree ? xSaleNode?.SaleSubSb?.CodeName ?? "" : xSibNode?.SaleSubSb?.CodeName ?? "" }, { "Name", !xSingleTree ? xSaleNode?.SaleSubSb?.Name ?? "" : xSibNode?.SaleSubSb?.Name ?? "" }, { "ParentID",  !xSingleTree ? xSaleNode?.SaleSubSb?.Parent?.ID ?? 0 : xSibNode?.SaleSubSb?.Parent?.ID ?? 0}}},

        { "CodeName", $"{xGood.Code} - {xGood.Name}" },
        { "GoodPrice", xGoodX != null ? defaultSalePrice?.GetUnitPrice(xGoodX) ?? 0 : 0 },
        { "GoodDiscount", xGoodX != null ? defaultSalePrice?.GetGoodDiscountAmoutn(xGoodX) ?? 0 : 0 },
        { "Unit", new ViewModel{{"ID", xGoodX != null ? xGoodX.UnitID : 0}, {"Name", xGoodX != null ? xGoodX.UnitName ?? "" : "" }}},
        { "SecondaryUnit", new ViewModel{{"ID", CGoodMgr.Instance().UseSecondaryUnit ? (object?)xGoodX?.SecondaryUnitID ?? 0 : 0}, {"Name", CGoodMgr.Instance().UseSecondaryUnit ? xGoodX != null ? xGoodX.SecondaryUnitName ?? "" : "" : "" }}},
        { "LocationTitle", xInvGoodX != null ? xInvGoodX.LocationTitle ?? "" : "" },
        { "UnitName", xGoodX != null ? xGoodX.UnitName ?? "" : "" },
        { "SecondaryUnitName", CGoodMgr.Instance().UseSecondaryUnit ? xGoodX != null ? xGoodX.SecondaryUnitName ?? "" : "" : "" },
        { "Barcodes", xGoodX != null ? xGoodX.Barcodes ?? "" : "" },
        { "UnitID", xGoodX?.UnitID > 0 ? xGoodX.UnitID : -1 },
        { "SecondaryUnitID", CGoodMgr.Instance().UseSecondaryUnit ? (object?)xGoodX?.SecondaryUnitID ?? -1 : -1 },
        { "IsService", xGoodX?.IsService },
        { "IsSemiProduct", xGoodX?.IsSemiProduct },
        { "IsProduct", xGoodX?.IsProduct },
        { "IsMaterial", xGoodX?.IsMaterial },
        { "HasWeighing", xGoodX?.Valb0 },
        { "ForceTax", xGoodX != null ? xGoodX.ForceTax : false },
        { "HasBatch", xGoodX != null ? xGoodX.HasBatch : false },
        { "TTMSGoodType", xGoodX != null ? (int)xGoodX.TTMSGoodType : -1 },
        { "HasExpireDate", xGoodX != null ? xGoodX.HasExpireDate : false },
        { "Brand", xGoodX != null ? xGoodX.Brand ?? "" : "" },
        { "MadeIn", xGoodX != null ? xGoodX.MadeIn ?? "" : "" },
        { "TaxRateGroup", xGoodX != null ? xGoodX.TaxRateGroup ?? "" : ""},
        { "WeightTolerance", xGoodX != null ? xGoodX.WeightTolerance : 0},
        { "Weight", xGoodX != null ? xGoodX.Weight : 0},
        { "UnitRatio", xGoodX != null ? xGoodX.UnitRatio : 0},
        { "DefaultUnitOrPackingID", xGoodX != null ? xGoodX.DefaultUnitOrPackingID : 0 },
        { "PackQtyIsExact", false },
        { "PackingIsDefault", xGoodX != null && xGoodX.DefaultUnitOrPackingID > 0},
        { "SecondaryUnitIsDefault", (xGood.BizRef as CGood)?.SecondaryUnitIsDefault ?? false},
        { "OrderPoint", xInvGoodX != null ? xInvGoodX.OrderPoint : (double?)0 },
        { "OrderQty", xInvGoodX != null ? xInvGoodX.OrderQty : (double?)0 },
        { "TechnicalCode", xGoodX != null ? xGoodX.TechnicalCode ?? "" : ""},
        { "UnMoveable", xGood.UnMoveable },
        { "Comments", xGood.Comments },
      };
      xOutVm = xresult;

      // Optional detail sections are added only on request. Their keys are absent when not
      // requested or when the conditions below fail.
      if (xGetx) {
        // Batches appear only when the barcode or batch feature is on and the good has at least
        // one batch. An empty or null batch collection adds no key.
        if ((CGoodMgr.Instance().UseBarcode || CGoodMgr.Instance().UseBatch) &&
          (xGood.BizRef as IGood)?.Batches?.Count > 0) {
          var batchViews = (xGood.BizRef as IGood)?.Batches?.Select(s => new ViewModel {
            { "ID", s.ID },
            { "Name", s.Name },
            { "BatchNo", s.BatchNo },
            { "Barcode", s.Barcode },
            { "ExpireDate", s.ExpireDate },
            { "ExpireMDate", s.ExpireMDate },
            { "DisplayExpireDate", s.DisplayExpireDate }
          });
          ViewModel[]? batchArray = batchViews?.ToArray();

          xOutVm["Batches"] = batchArray;
        }

        // Packings, stock locations and sale price items are built only for CSibGood items. The
        // else-if below covers group nodes instead.
        if (xGood.BizRef is CSibGood) {
          if (CGoodMgr.Instance().UsePacking) {
            // Sized from the Packings count, or 0 when null. When Packings is null, the loop's
            // lifted comparison is false, so an empty array is stored.
            ViewModel[] packingViews = new ViewModel[(((xGood.BizRef as CSibGood) as CGood).Packings?.Count ?? 0)];
            for (int oi = 0; oi < (xGood.BizRef as IGood).Packings?.Count; oi++) {
              // ToList materializes the collection so the element at index oi can be taken. The
              // array keeps the collection's enumeration order.
              var packing = (xGood.BizRef as IGood).Packings?.ToList()[oi];
              packingViews[oi] = new ViewModel{
                { "ID", packing.ID },
                { "PackingGood", new ViewModel {
                  { "ID", packing.PackingGood?.ID ?? 0  },
                  { "Code", packing.PackingGood is null ? "" : packing.PackingGood?.Code.ToString() },
                  { "CodeName", packing.PackingGood?.CodeName ?? "" },
                  { "Name", packing.PackingGood?.Name ?? "" }
                } },
                { "Name", packing.Name },
                { "Qty", packing.Qty },
                { "QtyInVase", packing.QtyInVase },
                { "VaseInPack", packing.VaseInPack }
              };
            }
            xOutVm["Packing"] = packingViews;
            // Same pattern as the packing array, but each detail element is stored as it is,
            // without reshaping.
            ViewModel[] packingDetailViews = new ViewModel[(((xGood.BizRef as CSibGood) as CGood).PackingDetails?.Count ?? 0)];
            for (int oi = 0; oi < (xGood.BizRef as IGood).PackingDetails?.Count; oi++) {
              var packingDetail = (xGood.BizRef as IGood).PackingDetails?.ToList()[oi];
              packingDetailViews[oi] = packingDetail;
            }
            xOutVm["PackingDetails"] = packingDetailViews;
          }

          // Location holds JSON. Parsing it gives a map from StockID to location text, for example
          // [{"StockID":3,"Location":"B2"}] gives 3 → "B2".
          if (xGood.BizRef is IInvGood) {
            Dictionary<int, string> stockLocation = new();
            // If parsing fails for any reason, the map stays empty, and every stock then shows an
            // empty location.
            try {
              if (!((IInvGood)xGood.BizRef).Location.Empty())
                stockLocation = JsonConvert.DeserializeObject<List<ViewModel>>(((IInvGood)xGood.BizRef).Location)
                  .ToDictionary(m => Convert.ToInt32(m["StockID"]), m => Convert.ToString(m["Location"]));
            } catch { }

            // Two stock lists are fetched: one from the default GetStocks call and one with false
            // passed. Distinct drops repeats before comparing.
            var goodUserStocks = CInventoryMgr.Instance().GetStocks((IInvGood)xGood.BizRef).Distinct();
            var allStocks = CInventoryMgr.Instance().GetStocks((IInvGood)xGood.BizRef, false).Distinct();
            // Every stock in the wider list gets a row. IsReadOnly is true when the stock ID is
            // missing from the default list, and Location is "" when the map has no entry. For
            // example, stock 4 with no entry gives "".
            var stockLocations = allStocks.Select(s => new ViewModel() {
              { "StockID", s.ID },
              { "StockName", s.Name },
              { "IsReadOnly", !goodUserStocks.Any(ss => ss.ID == s.ID) },
              { "Location", stockLocation.TryGetValue(s.ID, out string? stockLoc) ? stockLoc : ""}
            });

            xOutVm["Location"] = stockLocations?.ToArray();
          }

          if (xGood.BizRef is CSibGood) {
            // All sale price items for this good, each flattened with its price list's title, ID
            // and idle state as a nested SalePrice record.
            var col = CSalePrice.GetSalePriceItemsForGood(xGood.BizRef as IGood);
            var salePriceItemViews = col.Select(s => new ViewModel {
              { "ID", s.ID },
              { "BarcodeText", s.BarcodeText },
              { "ExpireDateText", s.ExpireDateText },
              { "DiscountAmount", s.DiscountAmount },
              { "UnitPrice", s.UnitPrice },
              { "SalePriceTitle", s.SalePriceTitle },
              { "FromDate", s.FromDate },
              { "SalePrice", new ViewModel{
                { "Title", s.SalePriceTitle },
                { "ID", s.SalePrice?.ID },
                { "IsIdle", s.SalePrice?.IsIdle },
              }},
              { "DiscountType", s.DiscountType },
              { "DiscountTypeChar", s.DiscountTypeChar }
            });
            ViewModel[]? salePriceItemArray = salePriceItemViews?.ToArray();

            xOutVm["SalePriceItem"] = salePriceItemArray;
          }
        } else if (!xGood.IsLeaf && (xGood is CInvGoodNode || CGoodMgr.UseSingleTree)) {
          // For a group node, the stocks come from the inventory node, or from the sibling node in
          // single-tree mode. The Stocks key is added only when at least one stock exists.
          var stocks = (xGood as CInvGoodNode)?.Stocks ?? (xGood as CSibGoodNode)?.Stocks;
          if (stocks?.Count > 0) {
            xOutVm["Stocks"] = stocks?.Select(stock => new ViewModel {
              { "ID", stock.ID },
              { "Name", stock.Name },
              { "Code", stock.Code }
            })?.ToArray();
          }
        }
      }
    }

    // Applies to both list and detail output whenever the tax-authority feature is on. The value
    // is null when BizRef is not a CGood.
    if (AppConfig.Instance().UseTaxGov)
      xOutVm["IranCode"] = (xGood.BizRef as CGood)?.IranCode;

    return xOutVm;
  }
}
