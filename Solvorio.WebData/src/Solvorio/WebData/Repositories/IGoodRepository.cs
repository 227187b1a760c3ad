/*
 * Declares the operations on goods data: goods and their units, packings and batches, sale prices
 * and their items, and import from other good trees or from Excel. Paired converters translate
 * between ViewModel and these domain objects, some filling an existing object passed in. Most
 * members return Task and are awaited; several converters are synchronous.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Tree;
using Solvorio.WebData.Model;
using Solvorio.WebData.RestApiResult;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solvorio.WebData.Repositories
{
    public interface IGoodRepository
    {
        /// <summary>
        /// All parameters are optional: GoodID defaults to 0, Name to an empty string and both
        /// packing flags to false.
        /// </summary>
        Task<IList<ViewModel>> GetGoodUnits(int GoodID = 0, bool GetPackings = false, string Name = "", bool GetUnitListWithPackings = false);
        Task<IGoodNode> SaveGood(IGoodNode xGood);
        /// <summary>
        /// Fills the given IGoodNode from the model, and the sale, purchase and inventory flags all
        /// default to false.
        /// </summary>
        Task<IGoodNode> ConvertViewModelToGood(IGoodNode xGood, ViewModel xModel, bool xIsSale = false, bool xIsPurchase = false, bool xIsInventory = false);
        /// <summary>
        /// Synchronous, unlike the reverse converter; defaultSalePrice may be left null and every
        /// flag defaults to false.
        /// </summary>
        ViewModel ConvertGoodToViewModel(IGoodNode a, bool xIsList, CSalePrice defaultSalePrice = null, bool xGetx = false, bool xGetPath = false,
            bool xIsSale = false, bool xIsPurchase = false, bool xIsInventory = false);
        Task<CGoodUnit> SaveGoodUnit(CGoodUnit xGoodUnit);
        Task<bool> DeleteGoodUnit(int xID);
        Task<CGoodUnit> GetGoodUnit(int xId);
        Task<CPacking> GetGoodPacking(int xId = 0);
        /// <summary>
        /// The condition string cnd defaults to empty and GoodID to 0.
        /// </summary>
        Task<IList<CPacking>> GetGoodPackings(string cnd = "", int GoodID = 0, bool GetPackingRelatedToGood = false);
        Task<CPacking> SaveGoodPacking(CPacking xPacking);
        Task<bool> DeleteGoodPacking(int xID);
        /// <summary>
        /// The two batches to merge are named by barcode ids within a single good, and the
        /// resulting CBatch is returned.
        /// </summary>
        Task<CBatch> MergeGoodBatch(int xGoodID, int xSourceBarcodeID, int xDestinationBarcodeID);

        Task<ViewModel> ConvertBatchToViewModel(CBatch a, bool xGetGood = false);
        Task<CBatch> ConvertViewModelToBatch(CBatch xBatch, ViewModel xModel);
        ViewModel ConvertGoodUnitToViewModel(CGoodUnit goodUnit);
        CGoodUnit ConvertViewModelToGoodUnit(CGoodUnit xGoodUnit, ViewModel xModel);
        ViewModel ConvertPackingToViewModel(CPacking packing, bool xIsList = true);
        Task<CPacking> ConvertViewModelToGoodPacking(CPacking xPacking, ViewModel xModel);
        /// <summary>
        /// Takes two tree factories, and xShowIdle defaults to false.
        /// </summary>
        Task<IList<IGoodNode>> GetGoodsForImport(ITreeFactory xTreeGoodFactory, ITreeFactory xFromFactory, bool xShowIdle = false);
        /// <summary>
        /// Goods to import are passed as one string of ids, and the result is a bool.
        /// </summary>
        Task<bool> SaveImportGood(EGoodTypeInClient xFromGoodType, EGoodTypeInClient xTreeGoodType, bool xWithParents = false, int xGoodID = 0, string xImportGoodIDs = "");
        Task<bool> DeleteSalePrice(int xSalePriceID);
        Task<CSalePrice> GetSalePrice(int xID, int xCustomerID = 0);
        Task<CSalePrice> GetDefaultSalePrice();
        Task<bool> SetDefaultSalePrice(int xID);
        /// <summary>
        /// The ratio is an int, dates are strings, and a source sale price id is given for copying.
        /// </summary>
        Task<CSalePrice> SaveSalePrice(CSalePrice xSalePrice, bool xisDefault, int xRatio, string xFromDate, string xCopyFromDate, int xCopySalePriceID);
        /// <summary>
        /// Saved and deleted items are passed as separate lists.
        /// </summary>
        Task<bool> SaveSalePricesItems(List<CSalePriceItem> xItems, List<CSalePriceItem> xDeletedList);
        /// <summary>
        /// These four lookups share one parameter shape: sale price id, good id, string date and a
        /// nullable batch id defaulting to null.
        /// </summary>
        Task<EDiscountType?> GetGoodDiscountType(int xSalePriceID, int xGoodID, string DocDate, int? xBatchID = null);
        Task<double> GetGoodDiscountAmoutn(int xSalePriceID, int xGoodID, string DocDate, int? xBatchID = null);
        Task<double> GetUnitPrice(int xSalePriceID, int xGoodID, string DocDate, int? xBatchID = null);
        Task<CSalePriceItem> GetSalePriceItem(int xSalePriceID, int xGoodID, string DocDate, int? xBatchID = null);
        /// <summary>
        /// Synchronous, while the item converter below is awaited.
        /// </summary>
        CSalePrice ConvertViewModelToSalePrice(CSalePrice xSalePrice, ViewModel xModel, int xFromSalePriceID = 0);
        Task<CSalePriceItem> ConvertViewModelToSalePriceItem(ViewModel xModel);
        ViewModel ConvertSalePriceToViewModel(CSalePrice a);
        ViewModel ConvertSalePriceItemToViewModel(CSalePriceItem xItem);
        /// <summary>
        /// Good ids are passed as one string together with a string date range.
        /// </summary>
        Task<bool> UpdateSalePriceItems(int xSalePriceID, string XGoodIDs, string xFromDate, string xToDate);
        string GetRelatedKeyToFactory(LookupInfo xLookupInfo);
        /// <summary>
        /// The tree type is a string and the result is typed only as object.
        /// </summary>
        Task<object> SaveGoodFromExcel(List<ViewModel> xModels, string xTReeType);
    }
}
