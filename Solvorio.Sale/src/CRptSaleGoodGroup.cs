/*
 * Holds a sale report total for one customer and one node of the goods tree, with quantity,
 * amount, discount and tax set by the caller.
 */
using Solvorio.Kernel;
using Solvorio.Tree;

namespace Solvorio.Sale
{
    public class CRptSaleGoodGroup
    {
        public CRptSaleGoodGroup(IPerson xCustomer, ITreeNode xGoodNode)
        {
            customer = xCustomer;
            goodNode = xGoodNode;
        }

        IPerson customer;
        public IPerson Customer { get => customer; set => customer = value; }
        ITreeNode goodNode;
        public ITreeNode GoodNode { get => goodNode; set => goodNode = value; }
        double qty;
        public double Qty { get => qty; set => qty = value; }
        double amount;
        public double Amount { get => amount; set => amount = value; }
        double discountAmount;
        public double DiscountAmount { get => discountAmount; set => discountAmount = value; }
        double taxAndTollAmount;
        public double TaxAndTollAmount { get => taxAndTollAmount; set => taxAndTollAmount = value; }
        /// <summary>
        /// Adds tax to amount without taking off DiscountAmount: amount 500 and tax 45 give 545.
        /// </summary>
        public double RcvAmount => amount + taxAndTollAmount;
    }
}
