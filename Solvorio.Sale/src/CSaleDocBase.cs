/*
 * Concrete sale document that creates items of the item type set in the sale manager's type
 * factory, and appendices linked back to itself.
 */
namespace Solvorio.Sale
{
    public class CSaleDocBase : CAbstractSaleDoc
    {
        public override CSaleDocItem NewItem()
        {
            // The configured type needs a public parameterless constructor, and the cast throws
            // unless it derives from CSaleDocItem.
            var I = (CSaleDocItem)System.Activator.CreateInstance(CSaleMgr.SaleDocTypeFactory.SaleDocItemType);
            InitializeNewSaleDocItem(I);
            return I;
        }

        protected override CAbstractSaleDocApx NewApx()
        {
            var apx = new CSaleDocApx();
            apx.SaleDoc = this;
            return apx;
        }

    }
}
