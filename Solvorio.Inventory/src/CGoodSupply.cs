// The supply of one good in a stock (CInventoryMgr.GetSupply) and the
// rows of the reorder and movement-comparison reports.
using System.Collections.Generic;
using System.Linq;
using Solvorio.Good;

namespace Solvorio.Inventory
{
    /// <summary>
    /// Quantity, amount and pack count of a good: what stood before the range plus its receipts less its issues.
    /// </summary>
    public class CGoodSupply
    {
        public CGoodSupply(decimal xOldQty, decimal xQtyIn, decimal xQtyOut, decimal xOldAmount, decimal xAmountIn,
            decimal xAmountOut, decimal xOldPackCount, decimal xPackCountIn, decimal xPackCountOut)
        {
            OldQty = xOldQty; QtyIn = xQtyIn; QtyOut = xQtyOut;
            OldAmount = xOldAmount; AmountIn = xAmountIn; AmountOut = xAmountOut;
            OldPackCount = xOldPackCount; PackCountIn = xPackCountIn; PackCountOut = xPackCountOut;
        }

        public decimal OldQty { get; }
        public decimal QtyIn { get; }
        public decimal QtyOut { get; }
        public decimal Qty => OldQty + QtyIn - QtyOut;
        public decimal OldAmount { get; }
        public decimal AmountIn { get; }
        public decimal AmountOut { get; }
        public decimal Amount => OldAmount + AmountIn - AmountOut;
        public decimal OldPackCount { get; }
        public decimal PackCountIn { get; }
        public decimal PackCountOut { get; }
        public decimal PackCount => OldPackCount + PackCountIn - PackCountOut;
    }

    /// <summary>
    /// A good whose supply in the stock is not above its reorder point.
    /// </summary>
    public class CRptGoodOrderItem
    {
        public long GoodCode { get; set; }
        public string GoodName { get; set; }
        public string GoodComments { get; set; }
        public string GoodTechnicalCode { get; set; }
        public string GoodNameTechnicalCode => GoodName + (string.IsNullOrEmpty(GoodTechnicalCode) ? "" : " - " + GoodTechnicalCode);
        public string GoodBrand { get; set; }
        public string GoodLocationTitle { get; set; }
        public string UnitName { get; set; }
        public double Qty { get; set; }
        public double OrderPoint { get; set; }
        public double OrderQty { get; set; }
    }

    /// <summary>
    /// A good's movement split by a column of the documents (stock, kind, ...): its quantity under the column's ID
    /// and its amount under the negated ID.
    /// </summary>
    public class CRptCompareGoodTurn
    {
        private readonly Dictionary<int, double> items = new Dictionary<int, double>();

        public long GoodCode { get; set; }
        public string GoodName { get; set; }
        public string UnitName { get; set; }

        public void AddItemValue(int xKey, double xValue)
            => items[xKey] = GetItem(xKey) + xValue;

        public double GetItem(int xKey) => items.TryGetValue(xKey, out var value) ? value : 0;

        public double QtySum => items.Where(i => i.Key > 0).Sum(i => i.Value);
        public double AmountSum => items.Where(i => i.Key < 0).Sum(i => i.Value);
    }

    /// <summary>
    /// A document line whose entered quantity and unit differ from its quantity in the good's own unit.
    /// </summary>
    public class CRptCtrlGoodUnit
    {
        public string DocDate { get; set; }
        public int DocNo { get; set; }
        public string InvDocKind { get; set; }
        public long GoodCode { get; set; }
        public string GoodName { get; set; }
        public double InputQty { get; set; }
        public string Unit { get; set; }
        public double Qty2 { get; set; }
        public string Unit2 { get; set; }
    }

    /// <summary>
    /// A reference document (or one of its goods) beside the inventory document or requisition made from it, with
    /// how much of it has been taken.
    /// </summary>
    public class CRptRefControl
    {
        public CRptRefControl(IGoodDocRef xRefDoc, IGoodDocRef xDoc)
        {
            RefDoc = xRefDoc;
            Doc = xDoc;
        }

        public CRptRefControl(IGoodDocRef xRefDoc, IGoodDocRefItem xItem)
        {
            RefDoc = xRefDoc;
            Good = xItem.Good;
            Unit = xItem.Good?.Unit;
        }

        public IGoodDocRef RefDoc { get; set; }
        public IGoodDocRef Doc { get; set; }
        public long SubSbCode => RefDoc?.SubSb?.Code ?? 0L;
        public IGood Good { get; set; }
        public CGoodUnit Unit { get; set; }
        public double Qty { get; set; }
        public double TotalQty { get; set; }
        public double RemainQty => Qty - TotalQty;
    }

    /// <summary>
    /// A total of the documents' list, per stock and group (and good).
    /// </summary>
    public class CRptInvDocSummary
    {
        public string StockName { get; set; }
        public string Group { get; set; }
        public long GoodCode { get; set; }
        public string GoodName { get; set; }
        public string UnitName { get; set; }
        public double TotalQty { get; set; }
        public double TotalAmount { get; set; }
    }
}
