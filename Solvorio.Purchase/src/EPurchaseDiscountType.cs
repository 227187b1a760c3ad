// How an old line's
// discount was read, numbered as the lines' DiscountType (EDiscountType) stores them.
namespace Solvorio.Purchase
{
    public enum EPurchaseDiscountType
    {
        PercentOfUnitAmount = 0,
        Amount = 1,
        PercentOfInputQtyAmount = 2,
        PackingDiscountAsPureQty = 4,
    }
}
