// A node of the single goods tree (setting
// UseSingleTree), which carries the inventory's, the sale's and the purchase's settings of its goods in one node.
// No part builds the single tree's nodes, so the repository's casts to it find none and it is not stored.
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;

namespace Solvorio.SibGood
{
    public class CSibGoodNode
    {
        public EPricingMethod PricingMethod { get; set; }
        public string PricingMethodTitle => PricingMethod.GetEnumDescription();
        public bool HasTax { get; set; }
        public bool GoodContainName { get; set; }
        public CAccount PurchaseAccount { get; set; }
        public CAccount PurchaseRejectAccount { get; set; }
        public CAccount SaleAccount { get; set; }
        public CAccount SaleRejectAccount { get; set; }
        public CAccount ExpenseAccount { get; set; }
        public CAccount SupplyAccount { get; set; }
        public CSubSb SaleSubSb { get; set; }
        public ISet<CStock> Stocks { get; set; } = new BindingSet<CStock>();
    }
}
