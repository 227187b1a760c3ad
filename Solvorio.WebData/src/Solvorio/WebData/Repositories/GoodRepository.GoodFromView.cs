/*
 * Copies values from a submitted view model onto an existing good node. ConvertViewModelToGood
 * treats the node as dynamic and sets the shared fields first. It then runs the inventory, sale
 * and purchase steps for whichever flags are set. Each step reads lookup objects stored in the
 * model as JSON text, takes their "ID" and assigns the entity loaded for that ID. The sale and
 * purchase steps call SetCommonProperties again, so with several flags those fields are written
 * more than once.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Treasury;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using NHibernate.Criterion;
using NHibernate.Linq;
using System.Dynamic;
using System.Text.Json;

namespace Solvorio.WebData.Repositories;
public partial class GoodRepository : IGoodRepository
{
    public async Task<IGoodNode> ConvertViewModelToGood(IGoodNode xGood, ViewModel xModel,
       bool xIsSale = false, bool xIsPurchase = false, bool xIsInventory = false)
    {

        // Dynamic binding resolves each property assignment at runtime against the node's concrete
        // type, so a property that type lacks fails only when it is assigned.
        dynamic goodNode = xGood;
        if(goodNode != null)
        {
            // Read once and passed to every step; it is null when the model has no "Code" entry.
            string modelCode = xModel["Code"]?.ToString();

            SetCommonProperties(goodNode, xModel, modelCode);

            if (xIsInventory)
                await ProcessInventoryNode(goodNode, xModel, modelCode);

            if (xIsSale)
                await ProcessSaleNode(goodNode, xModel, modelCode);

            if (xIsPurchase)
                await ProcessPurchaseNode(goodNode, xModel, modelCode);
        }


        return xGood;
    }
    private void SetCommonProperties(dynamic goodNode, ViewModel xModel, string modelCode)
    {
        if (goodNode != null)
        {
            // A code that Empty() accepts, or "0", keeps the node's current code; "125" becomes
            // 125L, and text that is not an integer makes long.Parse throw.
            goodNode.Code = modelCode.Empty() || modelCode == "0" ? goodNode.Code : long.Parse(modelCode);
            // Interpolation turns a null entry into an empty string before normalization.
            goodNode.Comments = $"{xModel["Comments"]}".CalrenorPersianCharNormalization();
            // A missing or blank value defaults to false; HasTax below defaults to false only
            // when the field is null.
            goodNode.GoodContainName = $"{xModel["GoodContainName"]}".Empty()
                ? false : Convert.ToBoolean($"{xModel["GoodContainName"]}");
            goodNode.HasTax = Convert.ToBoolean($"{xModel["HasTax"] ?? false}");
        }
    }
    private async Task ProcessInventoryNode(dynamic goodNode, ViewModel xModel, string modelCode)
    {
        int invUnitID = 0;
        if (xModel?["InventoryMeasurementUnit"] is not null)
        {
            // The entry is expected to be JSON object text; GetProperty throws if it has no "ID"
            // member.
            var invMeasurementUnit = JsonDocument.Parse($"{xModel["InventoryMeasurementUnit"]}").RootElement;
            // Interpolating the element gives its text, so {"ID":7} and {"ID":"7"} both yield 7,
            // while {"ID":null} gives an empty string and therefore 0.
            invUnitID = Convert.ToInt32($"{invMeasurementUnit.GetProperty("ID")}".Empty()
              ? 0 : $"{invMeasurementUnit.GetProperty("ID")}");
        }
        // The lookup runs even when no entry was present, in which case ID 0 is passed.
        goodNode.InventoryMeasurementUnit = await CPersistable.GetAsync<CGoodUnit>(invUnitID);

        int invSubSbID = 0;
        if (xModel?["InventorySubSb"] is not null)
        {
            var invSubSb = JsonDocument.Parse($"{xModel["InventorySubSb"]}").RootElement;
            invSubSbID = Convert.ToInt32($"{invSubSb.GetProperty("ID")}".Empty() ? 0 : $"{invSubSb.GetProperty("ID")}");
        }
        // Same ID extraction as the unit above, applied to the inventory sub-ledger entry.
        goodNode.InventorySubSb = await CPersistable.GetAsync<CSubSb>(invSubSbID);

        int invAccountID = 0;
        if (xModel?["InventoryAccount"] is not null)
        {
            var invAccount = JsonDocument.Parse($"{xModel["InventoryAccount"]}").RootElement;
            invAccountID = Convert.ToInt32($"{invAccount.GetProperty("ID")}".Empty() ? 0 : $"{invAccount.GetProperty("ID")}");
        }
        goodNode.InventoryAccount = await CPersistable.GetAsync<CAccount>(invAccountID);

        int invRejAccountID = 0;
        if (xModel?["InventoryRejectAccount"] is not null)
        {
            var invRejAccount = JsonDocument.Parse($"{xModel["InventoryRejectAccount"]}").RootElement;
            invRejAccountID = Convert.ToInt32($"{invRejAccount.GetProperty("ID")}".Empty()
               ? 0 : $"{invRejAccount.GetProperty("ID")}");
        }
        // The reject account is resolved separately from the main inventory account, so the two
        // may point to different records.
        goodNode.InventoryRejectAccount = await CPersistable.GetAsync<CAccount>(invRejAccountID);
    }
    private async Task ProcessSaleNode(dynamic goodNode, ViewModel xModel, string modelCode)
    {
        // Repeats the shared fields already set by ConvertViewModelToGood, so they are rewritten
        // from the same model values.
        SetCommonProperties(goodNode, xModel, modelCode);
        int saleSubSbID = 0;
        if (xModel?["SaleSubSb"] is not null)
        {
            var saleSubSb = JsonDocument.Parse($"{xModel["SaleSubSb"]}").RootElement;
            saleSubSbID = Convert.ToInt32($"{saleSubSb.GetProperty("ID")}".Empty() ? 0 : $"{saleSubSb.GetProperty("ID")}");
        }
        // Each of the three sale lookups defaults to ID 0 when its model entry is null.
        goodNode.SaleSubSb = await CPersistable.GetAsync<CSubSb>(saleSubSbID);

        int saleAccountID = 0;
        if (xModel?["SaleAccount"] is not null)
        {
            var saleAccount = JsonDocument.Parse($"{xModel["SaleAccount"]}").RootElement;
            saleAccountID = Convert.ToInt32($"{saleAccount.GetProperty("ID")}".Empty() ? 0 : $"{saleAccount.GetProperty("ID")}");
        }
        goodNode.SaleAccount = await CPersistable.GetAsync<CAccount>(saleAccountID);

        int saleRejectAccountID = 0;
        if (xModel?["SaleRejectAccount"] is not null)
        {
            var saleRejectAccount = JsonDocument.Parse($"{xModel["SaleRejectAccount"]}").RootElement;
            saleRejectAccountID = Convert.ToInt32($"{saleRejectAccount.GetProperty("ID")}".Empty()
                  ? 0 : $"{saleRejectAccount.GetProperty("ID")}");
        }
        goodNode.SaleRejectAccount = await CPersistable.GetAsync<CAccount>(saleRejectAccountID);
    }
    private async Task ProcessPurchaseNode(dynamic goodNode, ViewModel xModel, string modelCode)
    {
        // Writes the shared fields again for the same reason as in the sale step.
        SetCommonProperties(goodNode, xModel, modelCode);
        int purchaseAccountID = 0;
        if (xModel?["PurchaseAccount"] is not null)
        {
            var purchaseAccount = JsonDocument.Parse($"{xModel["PurchaseAccount"]}").RootElement;
            purchaseAccountID = Convert.ToInt32(
                $"{purchaseAccount.GetProperty("ID")}".Empty() ? 0 : $"{purchaseAccount.GetProperty("ID")}");
        }
        // As in the other steps, a missing "PurchaseAccount" entry still leads to a lookup with ID
        // 0.
        goodNode.PurchaseAccount = await CPersistable.GetAsync<CAccount>(purchaseAccountID);

        int purchaseRejectAccountID = 0;
        if (xModel?["PurchaseRejectAccount"] is not null)
        {
            var purchaseRejectAccount = JsonDocument.Parse($"{xModel["PurchaseRejectAccount"]}").RootElement;
            purchaseRejectAccountID = Convert.ToInt32($"{purchaseRejectAccount.GetProperty("ID")}".Empty()
                  ? 0 : $"{purchaseRejectAccount.GetProperty("ID")}");
        }
        // Last lookup in this step; the node is returned by ConvertViewModelToGood after all
        // requested steps have been awaited in order.
        goodNode.PurchaseRejectAccount = await CPersistable.GetAsync<CAccount>(purchaseRejectAccountID);
    }

}
