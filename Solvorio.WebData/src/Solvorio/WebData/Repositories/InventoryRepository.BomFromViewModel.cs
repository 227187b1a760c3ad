/*
 * Turns a view model into a bill-of-materials record, starting from the stored record when the
 * model carries a positive ID and from a new one otherwise. Nested Good, Batch, DetailGood and
 * DetailBatch sub-models supply the linked IDs, and the two batch links are read only when the
 * good manager's barcode setting is on.
 */
using System;
using System.Threading.Tasks;
using Solvorio.Good;
using Solvorio.Inventory;

namespace Solvorio.WebData.Repositories
{
	public partial class InventoryRepository : IInventoryRepository
	{
		///-------------------------------------------------------------------------------------------------
		/// <summary>	Builds a bill of materials from the view model. </summary>
		///
		/// <returns>	The bill of materials, or null when no model is given. </returns>
		///-------------------------------------------------------------------------------------------------
		private async Task<CBOM?> GetBomFromViewModelAsync(Common.ViewModel? xModel)
		{
			if (xModel is null)
				return null;

            var cBOM = new CBOM();

            if (Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0)
				cBOM.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0");

            if (cBOM.ID > 0)
            {
                // The loaded record replaces the new one, so fields absent from the model keep
                // their stored values; if the load yields null, a fresh record with ID 0 is used.
                cBOM = await CBOM.GetXAsync<CBOM>(cBOM.ID) ?? new CBOM();
            }

            var good = (Common.ViewModel)xModel["Good"];
            // A non-empty Good model without an ID parses an empty string, which throws a
            // FormatException.
            if (good is not null && good?.Keys?.Count > 0) cBOM.GoodID = int.Parse((good["ID"]?.ToString() ?? ""));

            // When barcodes are off, BatchID is left as loaded or at its default.
            var batch = Good.CGoodMgr.Instance().UseBarcode ? (Common.ViewModel)xModel["Batch"] : null;
            if (batch is not null && batch?.Keys?.Count > 0 && batch?["ID"] is not null) cBOM.BatchID = int.Parse((batch["ID"]?.ToString() ?? ""));

            var detailGood = (Common.ViewModel)xModel["DetailGood"];
            if (detailGood is not null && detailGood?.Keys?.Count > 0) cBOM.DetailGoodID = int.Parse((detailGood["ID"]?.ToString() ?? ""));

            var detailBatch = Good.CGoodMgr.Instance().UseBarcode ? (Common.ViewModel)xModel["DetailBatch"] : null;
            if (detailBatch is not null && detailBatch?.Keys?.Count > 0 && detailBatch?["ID"] is not null) cBOM.DetailBatchID = int.Parse((detailBatch["ID"]?.ToString() ?? ""));

            // A missing flag reads as false.
            cBOM.IsModified = bool.Parse(xModel["IsModified"]?.ToString() ?? "false");

            // Quantity is copied only when positive, so a posted 0 or -2 keeps the stored
            // quantity.
            if (Convert.ToInt32(xModel["Qty"]?.ToString() ?? "0") > 0)
				cBOM.Qty = Convert.ToInt32(xModel["Qty"]?.ToString() ?? "0");

			return cBOM;
		}
	}
}
