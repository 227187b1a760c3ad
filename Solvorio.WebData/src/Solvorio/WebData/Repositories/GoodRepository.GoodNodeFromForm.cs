/*
 * Copies the fields of a submitted form, held in a ViewModel keyed by field name, onto a good tree
 * node and the business object behind it, then returns the same node. When the node's BizRef is an
 * IGood, the code writes scalar fields, units, packings, packing details, stock locations, batches
 * and sale price items in that order. Several of these steps run only when a manager or app
 * setting turns the feature on. Any other BizRef is handed to the inventory, sale and purchase
 * node routines. Sale price items are saved one by one as they are read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Sale;
using Solvorio.SibGood;

namespace Solvorio.WebData.Repositories;
public partial class GoodRepository : IGoodRepository
{
	/// <summary>
	/// The node is changed in place. Code, ID, ParentID, weights, order point, order quantity, unit
	/// ratio and default packing keep their current value when the form sends an empty, zero or
	/// absent value, while boolean fields are always overwritten.
	/// </summary>
	public async Task<IGoodNode> ProcessGoodNode(IGoodNode xGood, ViewModel xModel)
	{
		var xCode = (xModel["Code"])?.ToString();
		// An empty code or "0" keeps the node's current code; any other value must parse as a
		// long, e.g. "1205" sets Code to 1205.
		xGood.Code = (xCode.Empty() || xCode == "0") ? xGood.Code : long.Parse(xCode);
		// ID and ParentID are taken only when positive, so a form sending 0 for a new good leaves
		// the node's ID as it is. A value that is present must parse as an integer.
		if (Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0)
		{
			xGood.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0");
		}
		if (Convert.ToInt32(xModel["ParentID"]?.ToString() ?? "0") > 0)
		{
			xGood.Parent.ID = Convert.ToInt32(xModel["ParentID"]?.ToString() ?? "0");
		}

		// A missing value interpolates to an empty string, so each boolean field read this way is
		// expected to hold text Convert.ToBoolean accepts, such as true or false.
		xGood.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"]}");
		string xName = $"{xModel["Name"]}".CalrenorPersianCharNormalization()?.ToString();
		xGood.Name = xName;
		if (xGood.BizRef is IGood)
		{
			// Unit and SecondaryUnit arrive as JSON objects and the unit ID is read from their
			// "ID" property; a null field or an empty ID gives 0.
			var xUnit = xModel["Unit"] == null ? null : JsonDocument.Parse($"{xModel["Unit"]}")?.RootElement;
			var xGoodRef = xGood.BizRef as IGood;
			xGoodRef.UnitID = xUnit.HasValue && !$"{xUnit.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{xUnit.Value.GetProperty("ID")}") : 0;
			if (CGoodMgr.Instance().UseSecondaryUnit)
			{
				var xSecondaryUnit = xModel["SecondaryUnit"] == null ? null : JsonDocument.Parse($"{xModel["SecondaryUnit"]}")?.RootElement;
				((IGood)xGood.BizRef).SecondaryUnitID = xSecondaryUnit.HasValue && !$"{xSecondaryUnit.Value.GetProperty("ID")}".Empty() ? Convert.ToInt32($"{xSecondaryUnit.Value.GetProperty("ID")}") : 0;
				// UnitRatio is applied only when it parses to a positive integer; an empty or zero
				// ratio keeps the good's current one.
				if (Convert.ToInt32(!$"{xModel["UnitRatio"]}".Empty() ? (xModel["UnitRatio"]?.ToString() ?? "0") : "0") > 0)
					((IGood)xGood.BizRef).UnitRatio = Convert.ToInt32(xModel["UnitRatio"]?.ToString() ?? "0");
				((CGood)xGood.BizRef).SecondaryUnitIsDefault = Convert.ToBoolean($"{xModel["SecondaryUnitIsDefault"]}");
			}
			((IGood)xGood.BizRef).IsSemiProduct = Convert.ToBoolean($"{xModel["IsSemiProduct"]}");

			((IGood)xGood.BizRef).Name = xName;
			((IGood)xGood.BizRef).Code = (xCode.Empty() || xCode == "0") ? xGood.Code : long.Parse(xCode);
			((IGood)xGood.BizRef).Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization();
			((IGood)xGood.BizRef).IsIdle = Convert.ToBoolean($"{xModel["IsIdle"]}");
			((IGood)xGood.BizRef).IsService = Convert.ToBoolean($"{xModel["IsService"]}");
			((IGood)xGood.BizRef).IsProduct = Convert.ToBoolean($"{xModel["IsProduct"]}");
			((IGood)xGood.BizRef).IsMaterial = Convert.ToBoolean($"{xModel["IsMaterial"]}");
			((IGood)xGood.BizRef).HasBatch = Convert.ToBoolean($"{xModel["HasBatch"]}");
			((IGood)xGood.BizRef).HasTax = Convert.ToBoolean($"{xModel["HasTax"]}");
			((IGood)xGood.BizRef).HasExpireDate = Convert.ToBoolean($"{xModel["HasExpireDate"]}");
			((IGood)xGood.BizRef).ForceTax = Convert.ToBoolean($"{xModel["ForceTax"]}");

			((IGood)xGood.BizRef).Brand = $"{xModel["Brand"]}".CalrenorPersianCharNormalization();
			((IGood)xGood.BizRef).MadeIn = $"{xModel["MadeIn"]}".CalrenorPersianCharNormalization();
			((IGood)xGood.BizRef).TaxRateGroup = $"{xModel["TaxRateGroup"]}".CalrenorPersianCharNormalization();
			((IGood)xGood.BizRef).TechnicalCode = $"{xModel["TechnicalCode"]}".CalrenorPersianCharNormalization();
			// IranCode is read only when UseTaxGov is on; otherwise the stored value stays.
			if (AppConfig.Instance(false).UseTaxGov)
				((IGood)xGood.BizRef).IranCode = $"{xModel["IranCode"]}".CalrenorPersianCharNormalization();
			((IGood)xGood.BizRef).TTMSGoodType = (ECTTMSGoodType)Convert.ToInt32($"{xModel["TTMSGoodType"]}");

			// Weight, weight tolerance, order point and order quantity replace the stored value
			// only when the number read is above zero, so a cleared field does not reset them to
			// zero.
			double xWeight = GoodRepository.GetDoubleOrZero(xModel["Weight"]);
			if (xWeight > 0d) ((IGood)xGood.BizRef).Weight = xWeight;

			double xWeightTolerance = GoodRepository.GetDoubleOrZero(xModel["WeightTolerance"]);
			if (xWeightTolerance > 0d) ((IGood)xGood.BizRef).WeightTolerance = xWeightTolerance;

			double xOrderPoint = GoodRepository.GetDoubleOrZero(xModel["OrderPoint"]);
			// The cast needs the IGood behind the node to also be an IInvGood.
			if (xOrderPoint > 0d) ((IInvGood)xGood.BizRef).OrderPoint = xOrderPoint;

			double xOrderQty = GoodRepository.GetDoubleOrZero(xModel["OrderQty"]);
			if (xOrderQty > 0d) ((IInvGood)xGood.BizRef).OrderQty = xOrderQty;

			if (CGoodMgr.Instance().UsePacking)
			{
				// As with ID, a non-positive default packing ID keeps the existing one.
				if (Convert.ToInt32(xModel["DefaultUnitOrPackingID"]?.ToString() ?? "0") > 0)
				{
					((IGood)xGood.BizRef).DefaultUnitOrPackingID = Convert.ToInt32(xModel["DefaultUnitOrPackingID"]?.ToString() ?? "0");
				}
				// PackingKeys is a JSON array of packing IDs that the good's Packings list is
				// brought in line with; an absent or empty array clears every packing in the else
				// branch.
				var xPackKeyList = JsonConvert.DeserializeObject<IList<int>>($"{xModel["PackingKeys"]}");
				int[] xPackKeys = xPackKeyList == null ? null : xPackKeyList.ToArray();
				int[] dataPackKeys = xPackKeys;
				if ((dataPackKeys == null ? false : dataPackKeys.Count() > 0))
				{
					var xpackIDs = new List<int>();
					// A good with no Packings list gets an empty one, so every key is added.
					((IGood)xGood.BizRef).Packings ??= new BindingSet<CPacking>();
					// These are the IDs held before any key is added, so a key already on the good
					// is not fetched again.
					List<int> xoldIDs = ((IGood)xGood.BizRef).Packings == null ? null : ((IGood)xGood.BizRef).Packings.Select(s => s.ID).ToList();
					foreach (var pack in xPackKeys)
					{
						int packID = Convert.ToInt32($"{pack}");
						xpackIDs.Add(packID);
						// Example: with stored packings 3 and 5 and keys [5, 7], packing 7 is
						// fetched and added, then the removal pass drops 3, leaving 5 and 7.
						if (!xoldIDs.Where(ss => ss == packID).Any())
						{
							((IGood)xGood.BizRef).AddPacking(await CPacking.GetAsync<CPacking>(packID));
						}
					}

					// Removal walks a copy so that Packings can be changed during the loop.
					var storedPackings = new List<CPacking>();
					storedPackings.AddRange(((IGood)xGood.BizRef).Packings);

					foreach (var item in storedPackings.ToList())
					{
						// Packings with ID 0 are kept even when they are absent from the keys.
						if (item.ID != 0 && !xpackIDs.Contains(item.ID))
							((IGood)xGood.BizRef).Packings.Remove(item);
					}

					xpackIDs = null;
					xoldIDs = null;
					storedPackings = null;
				}
				else
				{
					((IGood)xGood.BizRef).Packings?.Clear();
				}

				// Each submitted detail updates the PackingDetails rows whose "ID" equals its
				// PackingID, and a detail with no such row is ignored. setPackingDetails then runs
				// once after all rows are updated.
				var xPackDetails = JsonConvert.DeserializeObject<IList<ViewModel>>($"{xModel["PackingDetails"]}");
				ViewModel[] xPackDetail = xPackDetails == null ? null : xPackDetails.ToArray();
				var dataPackDetails = xPackDetail == null ? null : xPackDetail.Count() > 0 ? xPackDetail : null;
				if (dataPackDetails != null)
				{
					foreach (var item in xPackDetail)
					{
						((IGood)xGood.BizRef).PackingDetails.Where(a => Convert.ToInt32(a["ID"]) == Convert.ToInt32(item["PackingID"])).ToList().ForEach(a =>
						{
							// A submitted detail's fields are set on the row of its packing.
							a["PackingID"] = item["PackingID"];
							a["PackagingType"] = item["PackagingType"];
							a["Weight"] = item["Weight"];
						});
					}
					((CGood)xGood.BizRef).setPackingDetails();
				}
				dataPackKeys = null;
				dataPackDetails = null;

				xPackKeys = null;
				xPackDetail = null;
			}

			if (xGood.BizRef is IInvGood)
			{

				// Location is a JSON array of per-stock entries; only StockID and Location of each
				// entry are kept and serialized back into one JSON string.
				var xLocation = JsonConvert.DeserializeObject<IList<ViewModel>>($"{xModel["Location"]}");

				xLocation = xLocation == null ? null : xLocation.ToArray();
				var dataLocation = xLocation == null ? null : xLocation.Count() > 0 ? xLocation : null;
				if (dataLocation != null)
				{
					var LocationRec = JsonConvert.SerializeObject(dataLocation.Select(a => new ViewModel
					{
						{ "StockID", Convert.ToInt32(a["StockID"]) },
						{ "Location", Convert.ToString(a["Location"]) },
					}));
					// The good's Location is replaced only when CalrenorEqual reports that it
					// differs from the new string.
					if (!((IInvGood)xGood.BizRef).Location.CalrenorEqual(LocationRec, true)) ((IInvGood)xGood.BizRef).Location = LocationRec;
					LocationRec = null;
				}
				xLocation = null;
			}

			// HasBatch here is the value just read from the form above, so ticking it in the same
			// submit turns batch handling on.
			if (CGoodMgr.Instance().UseBarcode || (CGoodMgr.Instance().UseBatch && (((IGood)xGood.BizRef)?.HasBatch ?? false)))
			{
				var xBatches = JsonConvert.DeserializeObject<IList<ViewModel>>($"{xModel["Batches"]}");

				xBatches = xBatches == null ? null : xBatches.ToArray();
				var dataBatches = xBatches == null ? null : xBatches.Count() > 0 ? xBatches : null;
				if (dataBatches != null)
				{
					// Batches are only ever added here. An entry matching an existing batch on
					// name, batch number, barcode and both expiry dates is skipped, and batches
					// missing from the form stay on the good.
					for (int batchID = 0; batchID < dataBatches?.Count(); batchID++)
					{
						CBatch batch = CBatch.New((IGood)xGood.BizRef);
						batch.Name = $"{xBatches[batchID]["Name"]}" ?? "";
						batch.BatchNo = $"{xBatches[batchID]["BatchNo"]}" ?? "";
						batch.Barcode = $"{xBatches[batchID]["Barcode"]}" ?? "";
						batch.ExpireDate = $"{xBatches[batchID]["ExpireDate"]}" ?? "";
						batch.ExpireMDate = $"{xBatches[batchID]["ExpireMDate"]}" ?? "";
						if (!((IGood)xGood.BizRef).Batches.Any(batchCon => batchCon.Name == batch.Name && batchCon.Barcode == batch.Barcode && batchCon.BatchNo == batch.BatchNo && batchCon.ExpireDate == batch.ExpireDate && batchCon.ExpireMDate == batch.ExpireMDate)) ((IGood)xGood.BizRef).Batches.Add(batch);
						batch = null;
					}
				}
				xBatches = null;
			}

			if (CSaleMgr.UseSalePrice)
			{
				var xSalePriceItem = JsonConvert.DeserializeObject<IList<ViewModel>>($"{xModel["SalePriceItem"]}");
				xSalePriceItem = xSalePriceItem == null ? null : xSalePriceItem.ToArray();

				var data = xSalePriceItem == null ? null : xSalePriceItem.Count() > 0 ? xSalePriceItem : null;
				if (data != null)
				{
					for (int id = 0; id < data?.Count(); id++)
					{
						// A positive ID loads the stored sale price item and 0 starts a new one.
						// ID, UnitPrice, DiscountAmount and DiscountType must all parse as
						// numbers.
						int itemID = int.Parse($"{ xSalePriceItem[id]["ID"] }");
						CSalePriceItem xItem = (itemID > 0) ? await CSalePriceItem.GetXAsync<CSalePriceItem>(cond: Condition.MakeNumeric("{0}.ID", itemID)) : new CSalePriceItem();
						// When the lookup gives null, the entry is skipped.
						if (xItem != null)
						{
							// Only new items take a SalePriceID, from the nested SalePrice object
							// when it has any keys; a stored item keeps its own.
							if (itemID == 0)
							{
								var salePrice = (ViewModel)xSalePriceItem[id]["SalePrice"];

								if (salePrice != null && salePrice?.Keys?.Count > 0)
									xItem.SalePriceID = Convert.ToInt32($"{salePrice["ID"]}");
								salePrice = null;
							}
							xItem.GoodID = ((IGood)xGood.BizRef).ID;
							xItem.UnitPrice = double.Parse($"{ xSalePriceItem[id]["UnitPrice"] }");
							xItem.FromDate = $"{ xSalePriceItem[id]["FromDate"] }";
							xItem.DiscountAmount = double.Parse($"{ xSalePriceItem[id]["DiscountAmount"] }");
							xItem.DiscountType = (EDiscountType)int.Parse($"{ xSalePriceItem[id]["DiscountType"] }");
							// Each item is saved here on its own, and only when UnitPrice is
							// positive; e.g. a new row with UnitPrice 0 is dropped without being
							// saved.
							if (xItem.UnitPrice > 0d) xItem.Save();
						}
						xItem = null;
					}
				}
				xSalePriceItem = null;
			}
		}
		else
		{
			// With UseSingleTree on, the node is treated as a CSibGoodNode and passed to all three
			// routines in turn. Otherwise only the routine matching the node's class runs.
			if (xGood is CInvGoodNode || CGoodMgr.UseSingleTree) await this.ProcessInventoryNode(CGoodMgr.UseSingleTree ? (xGood as CSibGoodNode) : (xGood as CInvGoodNode), xModel, xCode);
			if (xGood is CSaleGoodNode || CGoodMgr.UseSingleTree) await this.ProcessSaleNode(CGoodMgr.UseSingleTree ? (xGood as CSibGoodNode) : (xGood as CSaleGoodNode), xModel, xCode);
			if (xGood is CPurchaseGoodNode || CGoodMgr.UseSingleTree) await this.ProcessPurchaseNode(CGoodMgr.UseSingleTree ? (xGood as CSibGoodNode) : (xGood as CPurchaseGoodNode), xModel, xCode);
		}

		// The same instance that was passed in is returned.
		return xGood;
	}
}
