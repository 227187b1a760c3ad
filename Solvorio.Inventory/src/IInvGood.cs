// The inventory's view of the goods tree. The Solvorio.SibGood assembly
// implements them (CInvGoodFactory, which CInventoryMgr.GoodFactory loads by name).
using System.Collections.Generic;
using Solvorio.Good;
using Solvorio.Kernel;

namespace Solvorio.Inventory
{
    /// <summary>
    /// A good as the inventory sees it: reorder point and quantity, and its place in each stock.
    /// </summary>
    public interface IInvGood : IGood
    {
        double OrderPoint { get; set; }
        double OrderQty { get; set; }
        /// <summary>
        /// The good's place in the stocks: a JSON list of {StockID, Location}.
        /// </summary>
        string Location { get; set; }
        string GetLocationTitle(int? xStockID);
        /// <summary>
        /// The good's place in the current stock.
        /// </summary>
        string LocationTitle { get; }
    }

    /// <summary>
    /// A group of the inventory goods tree: the stocks that keep it and how its goods are priced.
    /// </summary>
    public interface IInvGoodNode : IGoodNode
    {
        ISet<CStock> Stocks { get; set; }
        /// <summary>
        /// Whether the node, or one of its parents, is kept in the stock.
        /// </summary>
        bool InStock(int xStockID);
        EPricingMethod PricingMethod { get; set; }
    }

    /// <summary>
    /// A good on the inventory goods tree, with the accounts its receipts and issues post to.
    /// </summary>
    public interface IInvGoodLeaf : IInvGoodNode, IGoodLeaf
    {
        CAccount SupplyAccount { get; set; }
        CAccount ExpenseAccount { get; set; }
    }

    public interface IInvGoodFactory : IGoodFactory<IInvGoodNode, IInvGoodLeaf>
    {
    }
}
