/*
 * Builds a sale price item from a form's key-value view model, either by loading the stored item
 * named by the form's ID or by starting a new one, then overwriting its fields with the form's
 * values. Nested objects for the sale price, good and batch take precedence over the matching flat
 * ID fields. A null model yields a null result.
 */
using System.Threading.Tasks;
using System.Text.Json;
using System;

using Newtonsoft.Json;

using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Sale;
using Solvorio.Resource;
using Solvorio.Person;
using Solvorio.Market;

using NHibernate.Linq;

namespace Solvorio.WebData.Repositories
{
    public partial class GoodRepository : IGoodRepository
    {
        public async Task<CSalePriceItem> MakeSalePriceItem(ViewModel? xModel)
        {

            if (xModel is not null)
            {
                CSalePriceItem salePriceItem = new CSalePriceItem();

                //اگر بروزرسانی است    
                if (Convert.ToInt32(xModel["ID"]?.ToString() ?? "0") > 0)
                {
                    salePriceItem.ID = Convert.ToInt32(xModel["ID"]?.ToString() ?? "0");
                }
                // If no stored item is found, a fresh item is used instead. Every later assignment
                // overwrites the loaded values.
                if (salePriceItem.ID > 0) salePriceItem = CPersistable.GetX<CSalePriceItem>(salePriceItem.ID) ?? new CSalePriceItem();

                var objectToTest = xModel["SalePrice"];


                // A non-empty nested SalePrice object supplies the ID. The flat SalePriceID is
                // used only when it is positive, so otherwise the loaded value stays.
                if (objectToTest is not null && ((ViewModel)objectToTest).Keys?.Count > 0)
                    salePriceItem.SalePriceID = Convert.ToInt32(((ViewModel)objectToTest)["ID"]?.ToString() ?? "");
                else
                if (Convert.ToInt32(xModel["SalePriceID"]?.ToString() ?? "0") > 0)
                    salePriceItem.SalePriceID = Convert.ToInt32(xModel["SalePriceID"]?.ToString() ?? "0");

                salePriceItem.IsModified = bool.Parse(xModel["IsModified"]?.ToString() ?? "0");
                salePriceItem.FromDate = xModel["FromDate"]?.ToString() ?? "0";
                salePriceItem.UnitPrice = Convert.ToDouble(xModel["UnitPrice"].ToString() ?? "");
                salePriceItem.DiscountAmount = Convert.ToDouble(xModel["DiscountAmount"].ToString() ?? "");
                salePriceItem.DiscountType = (EDiscountType)Convert.ToInt32(xModel["DiscountType"].ToString() ?? "");

                var objGood = xModel["Good"];

                // A non-empty nested Good must carry a positive ID, or the call fails with a
                // message naming the form's GoodCode. Without the nested object, a positive flat
                // GoodID is used instead.
                if (objGood is not null && ((ViewModel)objGood).Keys?.Count > 0)
                {
                    int goodID = Convert.ToInt32(((ViewModel)objGood)["ID"]?.ToString() ?? "");

                    if (goodID > 0)
                        salePriceItem.GoodID = goodID;
                    else
                    {
                        string goodCode = xModel["GoodCode"]?.ToString() ?? "0";
                        throw new Exception(string.Format("كالاي {0} معتبر نيست!", goodCode));
                    }

                }
                else
                if (Convert.ToInt32(xModel["GoodID"]?.ToString() ?? "0") > 0)
                    salePriceItem.GoodID = Convert.ToInt32(xModel["GoodID"]?.ToString() ?? "0");


                salePriceItem.BarcodeText = xModel["BarcodeText"]?.ToString() ?? "0";

                // Batch details are read only when the goods manager's UseBarcode setting is on.
                // Otherwise control falls through to the flat BatchID.
                var objBatch = CGoodMgr.Instance().UseBarcode ? xModel["Batch"] : null;
                if (objBatch is not null && ((ViewModel)objBatch).Keys?.Count > 0 && ((ViewModel)objBatch)["ID"] is not null)
                {
                    // The batch is rebuilt from the form's ID, number and expiry date, and the
                    // item's barcode text is copied onto it.
                    CBatch batch = CBatch.New(salePriceItem.Good, false);
                    batch.ID = Int32.Parse(((ViewModel)objBatch)["ID"]?.ToString() ?? "");
                    batch.BatchNo = ((ViewModel)objBatch)["BatchNo"]?.ToString() ?? "";
                    batch.ExpireDate = ((ViewModel)objBatch)["ExpireDate"]?.ToString() ?? "";
                    batch.Barcode = salePriceItem.BarcodeText;
                    salePriceItem.Batch = batch;
                }
                else
                {
                    if (Convert.ToInt32(xModel["BatchID"]?.ToString() ?? "0") > 0)
                        salePriceItem.BatchID = Convert.ToInt32(xModel["BatchID"]?.ToString() ?? "0");
                }

                return salePriceItem;
            }


            return await Task.FromResult<CSalePriceItem>(null!);

        }//..of MakeSalePriceItem 
    }
}
